/*
 * Mirrors GameManagerScript's armor, energy and boss values onto sliders and labels each frame,
 * shows the score in mode 9, and handles the end of a session. Update polls until the first of
 * stage clear, game over or rank submit appears, then latches, so only one outcome is handled.
 * Stage clear and rank submit post a form to the game server and fill the dialog from the JSON
 * reply, while game over fills it locally. A failed request sets isNetworkError and relabels the
 * close button Retry, so closeButtonAction resends the same request instead of leaving the scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUIScript : MonoBehaviour
{
    public Slider armorSlider;
    public Slider energySlider;
    /// <summary>
    /// Fetched in onCreate, like statusText; the boss and score branches in Update need onCreate to
    /// have run first.
    /// </summary>
    private Slider bossSlider;
    public GameObject bossSliderObject;
    public Text armorText;
    public Text energyText;
    public Text bossText;
    public GameObject statusObject;
    private Text statusText;
    public GameObject dialog;
    public Text messageText;
    public Button closeButton;
    public Text characterText;
    public GameObject pause;

    /// <summary>
    /// 1 means stage clear, 2 game over and 3 rank submit; the value picks what closeButtonAction
    /// does.
    /// </summary>
    private int gameStatusType;

    /// <summary>
    /// Latch set on the first detected outcome, which stops further polling in this scene.
    /// </summary>
    private bool isCheckGameStatus;
    /// <summary>
    /// True after a transport error or a non-200 status; it makes the close button retry.
    /// </summary>
    private bool isNetworkError;

    private void Update()
    {
        // Float division: 37.5 of 50 armor gives 0.75, and a zero full value gives infinity or NaN
        // instead of an exception.
        armorSlider.value = GameManagerScript.instance.armor / GameManagerScript.instance.armorFull;
        energySlider.value = GameManagerScript.instance.energy / GameManagerScript.instance.energyFull;

        // The cast truncates toward zero, so 12.9 shows as 12.
        armorText.text = "Armor : " + (int) GameManagerScript.instance.armor;
        energyText.text = "Energy : " + (int) GameManagerScript.instance.energy;

        if(GameManagerScript.instance.isBossSpawn)
        {
            // Once shown, the bar stays active, because nothing here hides it again.
            bossSliderObject.SetActive(true);
            bossSlider.value = GameManagerScript.instance.boss / GameManagerScript.instance.bossFull;
            bossText.text = "Boss : " + (int)GameManagerScript.instance.boss;
        }

        if(MissionManagerScript.instance.gameMode == 9)
        {
            statusObject.SetActive(true);
            statusText.text = "Score : " + GameManagerScript.instance.rankScore;
        }

        if (!isCheckGameStatus)
        {
            checkGameStatus();
        }
    }

    public void onCreate()
    {
        // With idx 0 the scene goes straight to MissionScene and the component lookups are
        // skipped.
        if(MissionManagerScript.instance.user.idx == 0)
        {
            SceneManager.LoadScene("MissionScene");
        }
        else
        {
            bossSlider = bossSliderObject.GetComponent<Slider>();
            statusText = statusObject.GetComponent<Text>();
        }
    }

    public void pauseButtonAction()
    {      
        GameManagerScript.instance.pauseGame();
        pause.SetActive(true);
    }

    public void resumeButtonAction()
    {
        GameManagerScript.instance.resumeGame();
        pause.SetActive(false);
    }

    public void missionButtonAction()
    {
        // LoadScene takes effect after this frame, so the lines below still run; resetting
        // timeScale matters because it carries over into the next scene.
        SceneManager.LoadScene("MissionScene");
        GameManagerScript.instance.resumeGame();
        pause.SetActive(false);
        SoundManagerScript.instance.playBgm();
    }

    public void closeButtonAction()
    {
        // On a retry the dialog closes here and reopens when the resent request finishes.
        switch(gameStatusType)
        {
            case 1:
                
                if(isNetworkError)
                {
                    stageClearProcess();
                }
                else
                {
                    SceneManager.LoadScene("MissionScene");
                }

                break;

            case 2:

                SceneManager.LoadScene("MissionScene");

                break;

            case 3:

                if (isNetworkError)
                {
                    rankSubmitProcess();
                }
                else
                {
                    SceneManager.LoadScene("RankScene");
                }

                break;
        }

        dialog.SetActive(false);
    }

    private void checkGameStatus()
    {
        // Checked in this order, so stage clear wins if several flags are set in the same frame.
        if(GameManagerScript.instance.isStageClear)
        {
            isCheckGameStatus = true;
            gameStatusType = 1;
            isNetworkError = false;
            stageClearProcess();
        }
        else if(GameManagerScript.instance.isGameOver)
        {
            isCheckGameStatus = true;
            gameStatusType = 2;
            isNetworkError = false;
            gameOverProcess();
        }
        else if(GameManagerScript.instance.isRankSubmit)
        {
            isCheckGameStatus = true;
            gameStatusType = 3;
            isNetworkError = false;
            rankSubmitProcess();
        }
    }

    private void stageClearProcess()
    {
        string url = "http://www.game-server.example/api/apiStageClear";
        WWWForm form = new WWWForm();
        form.AddField("idx", MissionManagerScript.instance.user.idx);
        form.AddField("stage", MissionManagerScript.instance.selectedStage);
        // Sending a form makes WWW issue a POST carrying idx and stage.
        WWW www = new WWW(url, form);

        StartCoroutine(waitForStageClearProcess(www));
    }

    IEnumerator waitForStageClearProcess(WWW www)
    {
        // Waits for the request to complete without blocking the frame.
        yield return www;

        // error covers only transport failure; a server-side failure is judged by status.code in
        // the JSON handler.
        if (www.error == null)
        {
            jsonStageClearProcess(www.text);
        }
        else
        {
            isNetworkError = true;
            messageText.text = "Network Error";
            closeButton.GetComponentInChildren<Text>().text = "Retry";
            characterText.text = "\"Sorry, Try again\"";
            dialog.SetActive(true);
        }
    }

    private void jsonStageClearProcess(string json)
    {      
        // JsonUtility fills the fields by matching names in the reply.
        ApiStageClear stageClear = JsonUtility.FromJson<ApiStageClear>(json);

        if(stageClear.status.code == 200)
        {
            isNetworkError = false;
            messageText.text = "Stage " + MissionManagerScript.instance.selectedStage + " clear !" 
                + "\n\nStage clear : " + stageClear.clearReward 
                + " Cash"
                + "\nStage unlock : ItemBox x " + stageClear.unlockReward;
            closeButton.GetComponentInChildren<Text>().text = "Return To Base";
            characterText.text = "\"Congratulations, Captain\"";
            dialog.SetActive(true);
        }
        else
        {
            isNetworkError = true;
            messageText.text = "Network Error";
            closeButton.GetComponentInChildren<Text>().text = "Retry";
            characterText.text = "\"Sorry, Try again\"";
            dialog.SetActive(true);
        }
    }

    private void gameOverProcess()
    {
        isNetworkError = false;
        messageText.text = "Game Over";
        closeButton.GetComponentInChildren<Text>().text = "Return To Base";
        characterText.text = "\"Don't give up, Captain\"\n\n(If you have difficulty,\nUpgrade your weapon)";
        dialog.SetActive(true);
    }

    private void rankSubmitProcess()
    {
        string url = "http://www.game-server.example/api/apiRank/submit";
        WWWForm form = new WWWForm();
        form.AddField("idx", MissionManagerScript.instance.user.idx);
        form.AddField("rankScore", GameManagerScript.instance.rankScore);
        WWW www = new WWW(url, form);

        StartCoroutine(waitForRankSubmitProcess(www));
    }

    IEnumerator waitForRankSubmitProcess(WWW www)
    {
        yield return www;

        if (www.error == null)
        {
            jsonRankSubmitProcess(www.text);
        }
        else
        {
            isNetworkError = true;
            messageText.text = "Network Error";
            closeButton.GetComponentInChildren<Text>().text = "Retry";
            characterText.text = "\"Sorry, Try again\"";
            dialog.SetActive(true);
        }
    }

    private void jsonRankSubmitProcess(string json)
    {
        ApiRank rank = JsonUtility.FromJson<ApiRank>(json);

        if (rank.status.code == 200)
        {
            isNetworkError = false;
            messageText.text = "Your Best Score : " + rank.best + "\n\nCurrent Rank : " + rank.rank;
            closeButton.GetComponentInChildren<Text>().text = "Return To Base";
            characterText.text = "\"Good job, Captain\"";
            dialog.SetActive(true);
        }
        else
        {
            isNetworkError = true;
            messageText.text = "Network Error";
            closeButton.GetComponentInChildren<Text>().text = "Retry";
            characterText.text = "\"Sorry, Try again\"";
            dialog.SetActive(true);
        }
    }
}
