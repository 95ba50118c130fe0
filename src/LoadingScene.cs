using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Waits briefly after the scene opens, then starts loading the gameplay scene.
/// </summary>
public class LoadingScene : MonoBehaviour
{

    void Start()
    {
        Invoke("LoadScene", 0.3f);


    }

    void LoadScene()
    {
      // The loader loads the gameplay scene by name and shows its progress.
      bl_SceneLoaderUtils.GetLoader.LoadLevel("GamePlay");
    }

}
