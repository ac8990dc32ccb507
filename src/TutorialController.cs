/*
 * Once the saved Infocount exceeds 5, hides the tutorial panel and starts the game through
 * GameController.Static.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {


    public GameObject hud;
    public GameObject tutorial_info;

    void Start()
    {
        if (PlayerPrefs.GetInt("Infocount", 0) > 5)
        {
            SkipTutorial(); 
        }
    }

    void SkipTutorial()
    {
        tutorial_info.SetActive(false);
        GameController.Static.onGameStart();
    }
}
