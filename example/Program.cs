// The start: does the engine's part. It registers the scenes, starts in MainMenu and takes typed
// commands, one a line: the player's clicks, keys and contacts, the inspector's settings, and time.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Entry point of the console session: it sets up the scene table, loads the first scene, then
/// hands each line of standard input to Commands.Run.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.LoadScene("MainMenu");
        // One frame runs right after the load, so the menu scene has been stepped once before the
        // first command can inspect or press anything in it.
        Host.Frame();
        string line;
        // The loop stops at end of input, when ReadLine returns null, or when Run returns false
        // for quit; any other line, even a bad one, keeps the session going.
        while ((line = Console.ReadLine()) != null && Commands.Run(line)) { }
    }
}

/// <summary>
/// Turns one typed line into calls on Host and on the loaded scene's objects; errors meant for the
/// player are raised as CommandException and printed instead of ending the session.
/// </summary>
public static class Commands
{
    const string Usage = "commands: click OBJECT METHOD [ARG], key KEYCODE, axis NAME VALUE, touch BUTTON, " +
        "enter TRIGGER OBJECT, exit TRIGGER OBJECT, hit OBJECT OTHER, set OBJECT COMPONENT FIELD VALUE, " +
        "set CLASS FIELD VALUE, wait SECONDS, show, show OBJECT, load SCENE, quit";

    static void Say(string text) => Host.Out.WriteLine(text);

    /// <summary>Runs one command line; false when the session should end.</summary>
    public static bool Run(string line)
    {
        // Runs of spaces count as one separator, so no single argument can hold a space; show is
        // the only command that joins its words back together.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing, so command scripts can carry comments.
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        // Only CommandException and format, argument or overflow errors are caught below; any
        // other exception leaves Run.
        try
        {
            // The case key is the verb plus the word count, so 'click MainMenu BtnClick btnPlay'
            // becomes 'click/4'; a known verb with the wrong number of words falls to the default
            // case and prints the usage.
            switch (w[0] + "/" + w.Length)
            {
                case "quit/1": return false;
                // Clicks, contact starts and ends, and collisions run inside a frame through
                // InFrame, while key, axis and touch only hand their value to Host without running
                // a frame.
                case "click/3": case "click/4": InFrame(() => Click(w[1], w[2], w.Length > 3 ? w[3] : null)); break;
                // Key names match case-insensitively, so 'key space' and 'key Space' both parse;
                // an unknown name throws ArgumentException, reported as a bad value.
                case "key/2": Host.SetKey(Enum.Parse<KeyCode>(w[1], true)); break;
                case "axis/3": Host.SetAxis(w[1], Number(w[2])); break;
                case "touch/2": Host.SetButton(w[1]); break;
                case "enter/3": InFrame(() => Host.BeginContact(Need(w[1]), Need(w[2]))); break;
                case "exit/3": InFrame(() => Host.EndContact(Need(w[1]), Need(w[2]))); break;
                case "hit/3": InFrame(() => Host.Collide(Need(w[1]), Need(w[2]))); break;
                // Five words set an instance member on a component picked by type name; four words
                // set a static field on a class.
                case "set/5": SetField(Part(Need(w[1]), w[2]), w[3], w[4]); break;
                case "set/4": SetStatic(w[1], w[2], w[3]); break;
                case "wait/2": Host.Run(Number(w[1])); break;
                case "show/1": Show(); break;
                // Two or three words both land here: the extra words are rejoined with single
                // spaces, so 'show Main Camera' finds the object named Main Camera.
                case "show/2": case "show/3": ShowObject(Need(string.Join(" ", w.Skip(1)))); break;
                case "load/2": Host.LoadScene(w[1]); break;
                default: Say("unknown command: " + line.Trim() + " (" + Usage + ")"); break;
            }
        }
        catch (CommandException e) { Say(e.Message); }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException) { Say("bad value: " + line.Trim()); }
        return true;
    }

    class CommandException : Exception
    {
        public CommandException(string message) : base(message) { }
    }

    /// <summary>The player's input arrives in the next frame, after that frame's Starts.</summary>
    static void InFrame(Action input)
    {
        // An exception inside the frame callback is held and rethrown only after Host.Frame has
        // returned, where Run's handlers can report it.
        Exception failed = null;
        Host.Frame(() => { try { input(); } catch (Exception e) { failed = e; } });
        if (failed != null) throw failed;
    }

    /// <summary>
    /// Invariant culture makes the dot the decimal separator whatever the machine's locale: '0.5'
    /// parses as one half.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// A null result from Host.FindAny becomes a CommandException naming the missing object.
    /// </summary>
    static GameObject Need(string name) => Host.FindAny(name) ?? throw new CommandException("no object named " + name);

    /// <summary>
    /// Matches the exact runtime class name, so a base class name does not match; with several
    /// components of one class the first is used.
    /// </summary>
    static Component Part(GameObject g, string type) =>
        g.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == type)
        ?? throw new CommandException(g.name + " has no " + type);

    /// <summary>A UI button's click: the shown, interactable button wired to OBJECT.METHOD(ARG) runs its listeners.</summary>
    static void Click(string objectName, string methodName, string arg)
    {
        // A button matches on target name and method exactly and on argument case-insensitively; a
        // click with no argument matches only listeners wired with none, since two nulls compare
        // equal.
        var wired = Scenes.Buttons.Where(w => w.targetName == objectName && w.method == methodName && string.Equals(w.arg, arg, StringComparison.OrdinalIgnoreCase)).ToList();
        string call = objectName + "." + methodName + (arg == null ? "" : " " + arg);
        if (wired.Count == 0) throw new CommandException("no button calls " + call);
        // Of several buttons wired to the same call, the first active in the hierarchy and
        // interactable is pressed; a call wired only to hidden buttons gets a different message
        // from a call wired to none.
        Scenes.Wire pressed = wired.FirstOrDefault(w => w.button.activeInHierarchy && w.button.GetComponent<UnityEngine.UI.Button>().interactable)
            ?? throw new CommandException("the button for " + call + " is not shown or not interactable");
        // Pressing runs every listener on that button in wiring order, not only the one named:
        // WatchVideoButton calls VideoAdsController.ShowRewardedAd, then hides WatchVideoPanel,
        // then shows GunStore.
        foreach (Scenes.Wire w in Scenes.Buttons.Where(w => w.button == pressed.button).ToList())
        {
            // A listener with no target object is resolved through its targetName as a class.
            Type type = w.target?.GetType() ?? FindType(w.targetName);
            // The method is chosen by name and parameter count, none without an argument and one
            // with it; among same-named public methods of that count the first found is used.
            MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .First(x => x.Name == w.method && x.GetParameters().Length == (w.arg == null ? 0 : 1));
            // The text argument is converted to the parameter's type, e.g. 'true' for SetActive
            // becomes the bool true.
            object[] args = w.arg == null ? null : new[] { Parse(m.GetParameters()[0].ParameterType, w.arg) };
            // Static methods are invoked with no instance; an exception thrown by the called
            // method is logged with Debug.LogError and the remaining listeners still run.
            try { m.Invoke(m.IsStatic ? null : w.target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + " in " + type.Name + "." + w.method + ": " + e.InnerException.Message); }
        }
    }

    /// <summary>
    /// Searches only the exported types of the assemblies holding GameController and Host, by
    /// simple name; null when none matches.
    /// </summary>
    static Type FindType(string name) =>
        new[] { typeof(GameController).Assembly, typeof(Host).Assembly }.SelectMany(a => a.GetExportedTypes()).FirstOrDefault(t => t.Name == name);

    /// <summary>
    /// Scalars and enums are parsed, enums case-insensitively; GameObject and Component values are
    /// names of objects looked up in the scene. Any other type is refused.
    /// </summary>
    static object Parse(Type type, string value)
    {
        if (type == typeof(string)) return value;
        if (type == typeof(int)) return int.Parse(value, CultureInfo.InvariantCulture);
        if (type == typeof(float)) return Number(value);
        if (type == typeof(bool)) return bool.Parse(value);
        if (type.IsEnum) return Enum.Parse(type, value, true);
        if (type == typeof(GameObject)) return Need(value);
        if (typeof(Component).IsAssignableFrom(type)) return Need(value).GetComponent(type) ?? throw new CommandException(value + " has no " + type.Name);
        throw new CommandException("cannot set a value of type " + type.Name);
    }

    /// <summary>
    /// A public instance field is tried first, then a writable public property of that name; a
    /// read-only property is reported the same way as a missing field.
    /// </summary>
    static void SetField(object target, string fieldName, string value)
    {
        Type type = target.GetType();
        FieldInfo f = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Instance);
        PropertyInfo p = f == null ? type.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Instance) : null;
        if (f != null) f.SetValue(target, Parse(f.FieldType, value));
        else if (p != null && p.CanWrite) p.SetValue(target, Parse(p.PropertyType, value));
        else throw new CommandException(type.Name + " has no public field " + fieldName);
    }

    static void SetStatic(string className, string fieldName, string value)
    {
        Type type = FindType(className) ?? throw new CommandException("no class named " + className);
        FieldInfo f = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
        // Constants and readonly fields cannot be assigned, so they are reported as missing
        // instead of attempted.
        if (f == null || f.IsLiteral || f.IsInitOnly) throw new CommandException(className + " has no public static field " + fieldName);
        // The mission is chosen in the mission selection, where the purchase locks apply.
        if (type == typeof(GlobalConstant) && fieldName == nameof(GlobalConstant.currentLevel)) throw new CommandException("the mission is chosen in ChallengeSelection");
        f.SetValue(null, Parse(f.FieldType, value));
    }

    /// <summary>The active objects of the scene with their texts and bars, one a line, children indented.</summary>
    static void Show()
    {
        Say("scene " + Host.SceneName + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + ", quality " +
            QualitySettings.names[QualitySettings.GetQualityLevel()] + ", volume " + AudioListener.volume.ToString("0.##", CultureInfo.InvariantCulture));
        foreach (GameObject g in Host.ActiveObjects().Where(g => g.transform.parent == null)) ShowTree(g, 1);
    }

    static void ShowTree(GameObject g, int depth)
    {
        if (!g.activeSelf) return;
        // Two spaces per level: roots at depth 1 get two spaces, their children four.
        string line = new string(' ', depth * 2) + g.name;
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is UnityEngine.UI.Text t) line += " \"" + t.text + "\"";
            // Only partly filled images count as bars: fillAmount 0.25 prints '[bar 0.25]' while a
            // full image adds nothing, so a bar from Scenes.Bar shows '[bar 0.00]' until filled.
            if (c is UnityEngine.UI.Image i && i.fillAmount < 1) line += " [bar " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "]";
            if (c is UnityEngine.UI.Slider s) line += " [slider " + s.value.ToString("0.00", CultureInfo.InvariantCulture) + "]";
        }
        Say(line);
        foreach (Transform child in g.transform) ShowTree(child.gameObject, depth + 1);
    }

    /// <summary>An object's position, rotation and scale, whether it is active, and its components' public fields.</summary>
    static void ShowObject(GameObject g)
    {
        // Inactive objects are shown too, marked, so hidden panels can be inspected.
        Say(g.name + (g.activeInHierarchy ? "" : " (inactive)") + " at " + g.transform.position + ", rotation " + g.transform.eulerAngles +
            ", scale " + g.transform.localScale + ", tag " + g.tag);
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is Transform) continue;
            Type t = c.GetType();
            // Public instance fields, then public non-indexer properties not declared on Component
            // or UnityEngine.Object; reading each property runs its getter.
            var members = t.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + " = " + Format(f.GetValue(c)))
                .Concat(t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object) && p.GetIndexParameters().Length == 0)
                    .Select(p => p.Name + " = " + Format(p.GetValue(c))));
            Say("  " + t.Name + ": " + string.Join(", ", members));
        }
    }

    /// <summary>
    /// Case order matters: a string is also IEnumerable, and a dictionary is both IDictionary and
    /// IEnumerable.
    /// </summary>
    static string Format(object v)
    {
        switch (v)
        {
            case null: return "null";
            // A destroyed engine object compares equal to null through the engine's overloaded
            // equality, so it prints 'null' instead of a name.
            case UnityEngine.Object o: return o == null ? "null" : o.name;
            case string s: return "\"" + s + "\"";
            // Up to two decimals: 1.5f gives '1.5', 0.333f gives '0.33'.
            case float f: return f.ToString("0.##", CultureInfo.InvariantCulture);
            case IDictionary d: return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ": " + d[k])) + "}";
            case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
            default:
                // Classes in the global namespace, other than delegates, print their public fields
                // recursively in braces; everything else, such as vectors, uses ToString.
                return v.GetType().IsClass && v.GetType().Namespace == null && !(v is Delegate)
                    ? "{" + string.Join(", ", v.GetType().GetFields().Select(f => f.Name + " = " + Format(f.GetValue(v)))) + "}"
                    : v.ToString();
        }
    }
}
