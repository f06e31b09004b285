/*
 * Formats the day cycle's elapsed time as a zero-padded HH:MM clock and the day label, and makes
 * the clock blink from blinkHours on.
 */
using UnityEngine;

/// <summary>
///     displays the time and day
/// </summary>
public class UIClock : MonoBehaviour
{
    public  UITextField dayText;
    public  UITextField timeText;
    private UIBlinking blink;

    public int blinkHours = 10;

    public void Awake()
    {
        blink = GetComponent<UIBlinking>();
    }

    public void UpdateTime()
    {
        DayCycle cycle = Game.GetDayCycle();

        int hours;
        int minutes;

        if (cycle.IsOvertime())
        {
            hours = (int) cycle.dayEndTime;
            minutes = 0;
        }
        else
        {
            // Example: a start of 8 and 5,430,000 ms give 34,230 s, which is 9 hours with 1,830 s
            // left, or 30 minutes, shown as 09:30.
            float time = cycle.accumulatedMs / 1000f + cycle.dayStartTime * 3600f;
            hours = (int) (time / 3600);

            time -= hours * 3600;
            minutes = (int) (time / 60);
        }

        string min = minutes < 10 ? "0" + minutes : minutes.ToString();
        string h = hours < 10 ? "0" + hours : hours.ToString();

        if (timeText.gameObject.activeInHierarchy)
        {
            timeText.SetText(h + ":" + min);
        }

        blink.blinking = hours >= blinkHours;
    }

    public void SetDay(int _day)
    {
        string txt = LocaManager.GetString("LABEL_DAY");
        dayText.SetText(txt + _day);
        Debug.Log("new day: " + _day);
    }
}
