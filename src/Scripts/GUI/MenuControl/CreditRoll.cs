/*
 * After a two-second pause, scrolls a credits panel upward at 20 units per second, or 80 while
 * submit is held. Three seconds after the panel reaches its end it returns to the main menu, and
 * cancel returns at once.
 */
using NsInput;
using System.Collections;
using UnityEngine;

public class CreditRoll : MonoBehaviour
{
    public RectTransform rollable;
    public float bottom;

    void Start()
    {
        // The inspector value is a travel distance; adding the starting y turns it into the target
        // y where the loop stops.
        bottom += rollable.anchoredPosition.y;
        StartCoroutine(roll());
    }

    void Update()
    {
        if (EInput.GetButtonDown(enButton.cancel))
        {
            GameC.inst.GoToMainMenu();
        }
    }
    IEnumerator roll()
    {
        yield return new WaitForSeconds(2);

        while (rollable.anchoredPosition.y < bottom)
        {
            float rollSpeed = 20 * (EInput.GetButton(enButton.submit) ? 4 : 1);
            rollable.anchoredPosition += new Vector2(0, 1) * Time.deltaTime * rollSpeed;
            yield return null;
        }

        yield return new WaitForSeconds(3);

        GameC.inst.GoToMainMenu();
    }
}
