using UnityEngine;

// The month-card offer.
public class MenuMonthCard : MonoBehaviour
{
    public void Show()
    {
        Debug.Log("MenuMonthCard shows");
    }
}
