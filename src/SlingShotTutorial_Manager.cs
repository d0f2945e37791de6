/*
 * Runs a tutorial whose steps are public methods called from outside the class; only Start calls
 * one itself (ContinueStep2). The saved PlayerPrefs int "firstTime" steers it. With 0 the welcome
 * board is shown first. Otherwise Start skips to the slider step, and Step4 later picks the
 * in-game finish board instead. PlayGame sets the flag to 1, so every later run skips the welcome.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Tag.Carrom;
using UnityEngine.SceneManagement;

public class SlingShotTutorial_Manager : MonoBehaviour
{
    public static SlingShotTutorial_Manager Instance;
    public Animator Slideranim;
    public Animator strikerAnim;
    public ParticleSystem particle;
    public Slider slider;
    public bool step2;
    public bool step3;
    public bool step4;
    public PopUpAnimation welcomeBoard;
    public PopUpAnimation finishBoard;
    public PopUpAnimation inGameFinishBoard;
    public TMP_Text position;
    public TMP_Text shoot;
    public GameObject coin;
    int storingFirst;
    public int firstTime;
    

    bool step1 = true;


    // Start is called before the first frame update
    void Start()
    {
        NORRERIA.instance.LogEventByName("tutorial_start");

        // Creates the key with 0 on first run so the GetInt calls below and in Step4 read a
        // defined value; only PlayGame ever raises it to 1.
        if (PlayerPrefs.HasKey("firstTime"))
        {
            Debug.Log("True");
        }
        else
        {
            PlayerPrefs.SetInt("firstTime", 0);
        }

        // step1 starts true, so on entry the saved flag decides: 0 shows the welcome board, while
        // 1 (set by PlayGame) skips it.
        if (step1 && PlayerPrefs.GetInt("firstTime") == 0)
        {
            Debug.Log("Getting KEy" + PlayerPrefs.GetInt("firstTime"));
            welcomeBoard.ShoView(string.Empty);
        }
        else
        {
            ContinueStep2();
        }
        
    }

    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// Reached from Start when the welcome is skipped or called from outside; hiding welcomeBoard
    /// here covers both, even if it was never shown.
    /// </summary>
    public void ContinueStep2()
    {

       
        slider.gameObject.SetActive(true);
        step1 = false;
        step2 = true;

       

        position.gameObject.SetActive(true);
        Slideranim.SetBool("slider_Anim", true);


        welcomeBoard.HideView();
    }

    public void Step3()
    {

       
        position.gameObject.SetActive(false);
        strikerAnim.SetBool("shoot_Striker", true);
        particle.Play();
        coin.SetActive(true);
        


    }

    /// <summary>
    /// A flag of 1 means the tutorial was finished before, so the in-game board is shown and the
    /// slider stays visible; with 0 the first-run board appears and the slider is hidden.
    /// </summary>
    public void Step4()
    {
        step4 = true;

        shoot.gameObject.SetActive(false);

        if (PlayerPrefs.GetInt("firstTime") == 1)
        {
            inGameFinishBoard.ShoView(string.Empty);
            particle.Stop();
        }
        else
        {
            particle.Stop();
            finishBoard.ShoView(string.Empty);
            slider.gameObject.SetActive(false);
        }
        

      
    }

    public void PlayGame()
    {
        // Logs "tutorial_end" once Step4 has run, otherwise "tutorial_skip".
        if (step4)
        {
            NORRERIA.instance.LogEventByName("tutorial_end");
        }
        else
        {
            NORRERIA.instance.LogEventByName("tutorial_skip");
        }
        

        // LoadScene finishes loading on the next frame, so the PlayerPrefs write below still runs
        // in this call.
        SceneManager.LoadScene("UI");
        PlayerPrefs.SetInt("firstTime", 1);
    }


}
