/*
 * Controls the game flow by switching menus, the canvas and Time.timeScale. Start saves the
 * scene's time scale and freezes time at zero until StartGame restores it. PauseGame, GameOver and
 * ReloadScene then freeze or restore that saved value. Obstacles increment destroyedObstacles, and
 * the score text shows it each time the canvas is toggled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public Canvas canvas;
    public GameObject StartMenu;
    public GameObject PauseMenu;
    public GameObject GameOverMenu;
    public GameObject level;
    public int destroyedObstacles;
    public Text scoreText;

    /// <summary>
    /// The time scale saved at Start, restored whenever play resumes.
    /// </summary>
    private float timeScale;

    private void Start()
    {
        timeScale = Time.timeScale;
        destroyedObstacles = 0;
        // Halts FixedUpdate-driven movement and scaled waits until StartGame runs.
        Time.timeScale = 0;
        if (level == null) {
            Debug.LogError("no level in game manager");
        }
        
    }

    private void Update()
    {
        // Update still runs at time scale zero, and GetKey is true on every held frame. Pausing is
        // blocked while the start or game-over menu shows.
        if (Input.GetKey("escape") && !StartMenu.activeSelf && !GameOverMenu.activeSelf)
        {
            PauseGame (true);
        }
    }

    public void StartGame(GameObject quitAndPause)
    {
        StartMenu.SetActive(false);
        quitAndPause.SetActive(true);
        CanvasOnOff(false);
        Time.timeScale = timeScale;
    }

    public void ReloadScene()
    {
        Time.timeScale = timeScale;
        destroyedObstacles = 0;
        //Play scene again
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void CanvasOnOff(bool canvasOn)
    {
        canvas.enabled = canvasOn;
        // The score text is refreshed only here, so it shows the count at the last canvas toggle.
        scoreText.text = "Score: " + destroyedObstacles;
    }


    public void SetMenu(bool isPause)
    {
        PauseMenu.SetActive(isPause);
        // Exactly one of the pause and game-over menus is active after this.
        GameOverMenu.SetActive(!isPause);
    }

    public void GameOver()
    {
        CanvasOnOff(true);
        SetMenu(false);
        Time.timeScale = 0;
    }

    public void PauseGame(bool willPause){
        CanvasOnOff (willPause);

        if (willPause) {
            SetMenu (true);
            Time.timeScale = 0;
        } else {
            // Resuming hides the canvas through CanvasOnOff but leaves the pause menu's active
            // state unchanged.
            Time.timeScale = timeScale;
        }
    }
}
