using UnityEngine;
using System;

// The month card: its end date kept in PlayerPrefs.
public class MonthCardController : MonoBehaviour
{
    public static MonthCardController INSTANCE;

    void Awake()
    {
        INSTANCE = this;
    }

    public bool CanBuyMonthCard()
    {
        DateTime end;
        return !DateTime.TryParse(PlayerPrefs.GetString("MonthCardEnd", string.Empty), out end) || end <= TimeData.ApplicationNowTime;
    }
}
