/*
 * Sets up the defeat screen: restart is disabled in hard-core mode, the chapter, part and score
 * are shown, and the first selectable child gets focus. Its two public methods forward to GameC so
 * buttons can call them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Linq;
using UnityEngine.UI;

public class DefeatWindow : MonoBehaviour
{

    public Button restartButton; //set not interactable depending on difficulty

    public Text scoreText;


    void Start()
    {
        if (restartButton && GameC.inst.hardCoreMode)
        {
            restartButton.interactable = false;
        }

        scoreText.text = string.Format("Chapter {0} - Part {1}\nScore: {2}",
            GameC.inst.chapterIndex, GameC.inst.nextLevelIndex, GameC.inst.score);

        try {
            // First() throws when the window has no Selectable child, and the catch turns that
            // into a log line.
            GameObject firstChild = GetComponentsInChildren<Selectable>().First().gameObject;
            EventSystem.current.SetSelectedGameObject(firstChild);
        }
        catch
        {
            Debug.Log("Failed to activate a button from submenu");
        }
    }

    void Update()
    {
    }

    public void GoToMenu()
    {
        GameC.inst.GoToMainMenu();
    }

    public void RestartLevel()
    {
        GameC.inst.RestartLevel();
    }
}
