/*
 * Loads the Main scene asynchronously while showing progress, then hides itself and dispatches the
 * game-start event. The object survives the scene change. FixedUpdate copies the operation's
 * progress to the slider; once the load is done it drops the operation, fills the bar and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingView : GameBehaviour
{
    public Slider loadingSlider;
    private AsyncOperation asyncOperation;

    protected override void Start()
    {
        base.Start();
        // Keeping the object across loads lets it see the operation finish after Main replaces the
        // current scene.
        DontDestroyOnLoad(gameObject);

        LoadScene();
    }

    public void LoadScene()
    {
        gameObject.SetActive(true);
        asyncOperation = SceneManager.LoadSceneAsync("Main");
        loadingSlider.value = 0;
    }

    void FixedUpdate()
    {
        if (asyncOperation != null)
        {
            loadingSlider.value = asyncOperation.progress;
            if (asyncOperation.isDone)
            {
                // Clearing the reference first stops later FixedUpdate calls from closing a second
                // time.
                asyncOperation = null;
                loadingSlider.value = 1;
                Close();
            }
        }
    }

    void Close()
    {
        gameObject.SetActive(false);
        Dispatch(ApplicationEvent.OnGameStart);
    }
}
