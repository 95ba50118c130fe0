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
      // Two loads are started here, one by name through the loader and one by build index 3.
      bl_SceneLoaderUtils.GetLoader.LoadLevel("GamePlay");
      UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(3);
    }

}
