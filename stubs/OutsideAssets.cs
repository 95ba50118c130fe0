// Stand-ins for outside assets the game's scripts call, called members only:
// - HWRWeaponSystem.WeaponController (weapon asset): the owned weapons and the current one;
// - the vehicle asset: GameControl (its static manager is set when it wakes), ControlMode,
//   VehicleControl, AIVehicle, VehicleStatus and GameUI (its panels and music buttons);
// - standard assets: UnityStandardAssets.ImageEffects.MotionBlur and HeadLookController, plain
//   behaviours that only get switched on and off;
// - the scene loader asset: bl_SceneLoaderUtils.GetLoader.LoadLevel loads the named scene.
using UnityEngine;
using UnityEngine.UI;

namespace HWRWeaponSystem
{
    public class WeaponController : MonoBehaviour
    {
        public int[] purchaseWeaponList;
        public int CurrentWeapon;
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : MonoBehaviour { }
}

public class HeadLookController : MonoBehaviour { }

public enum ControlMode { simple, touch }

public class GameControl : MonoBehaviour
{
    public static GameControl manager;
    public static bool FlyinControlOn;
    public ControlMode controlMode = ControlMode.simple;

    void Awake()
    {
        manager = this;
    }
}

public class VehicleControl : MonoBehaviour { }

public enum VehicleStatus { Player, AI }

public class AIVehicle : MonoBehaviour
{
    public VehicleStatus vehicleStatus = VehicleStatus.AI;
}

public class GameUI : MonoBehaviour
{
    [System.Serializable]
    public class Panels
    {
        public Text money;
    }

    [System.Serializable]
    public class VehicleUI
    {
        public GameObject musicOnbtn, musicOffbtn;
    }

    public Panels panels = new Panels();
    public VehicleUI vehicleUI = new VehicleUI();
    public int temp;
}

public class bl_SceneLoader
{
    public void LoadLevel(string sceneName) => UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
}

public static class bl_SceneLoaderUtils
{
    public static bl_SceneLoader GetLoader { get; } = new bl_SceneLoader();
}
