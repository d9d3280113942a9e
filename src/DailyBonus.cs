/*
 * Tracks a five-step daily bonus in PlayerPrefs as a saved timestamp and a day index. Start loads
 * the index, fills the labels and then runs Timer once a second. Timer compares now with the saved
 * time to show a countdown, offer the bonus after one day, or clear both keys after two.
 * RewardButtonClick credits the shop inventory, saves a new time and advances the index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class DailyBonus : MonoBehaviour
{
	TimeSpan Span { get; set; }
	DateTime CurrentTime { get; set; }
	DateTime OldTime { get; set; }

	[SerializeField]
	[Header("DailyBonusUI")]
	Text _TimeRemainText;
	[SerializeField]
	Text DayTitle, RewardText;

	[SerializeField]
	bool _isColorEnabled = true;

	/// <summary>
	/// Bonus amounts indexed by Day; index 0 is shown to the player as DAY 1.
	/// </summary>
	private int[] Reward = new int[] { 100, 150, 200, 275, 300 };

	int Day { get; set; }

	int Dayid;
	bool buttonClicked;
    /// <summary>
    /// PlayerPrefs keys; SavedTime holds DateTime.Now as text, which Timer reads back with
    /// Convert.ToDateTime.
    /// </summary>
    const string SavedTime = "SavedTime";
    const string SavedDay = "SavedDay";

    private void Start()
    {

        // A missing day key means first run or a reset by Deactivate: this seeds the clock and day
        // 0, and the timer only starts on the else path, in a later Start.
        if (!PlayerPrefs.HasKey(SavedDay))
        {
            PlayerPrefs.SetString(SavedTime, DateTime.Now.ToString());
            PlayerPrefs.SetInt(SavedDay, 0);
        }
        else
        {
            Day = PlayerPrefs.GetInt(SavedDay);
            DayTitle.text = "DAY " + (Day + 1);
            if (Day < Reward.Length)
                RewardText.text= "NEXT BONUS: \n" + Reward[Day] + " POINTS";
            // First call comes after one second, then once every second.
            InvokeRepeating("Timer", 1f, 1f);
        }
    }
    public void RewardButtonClick()
    {

        MonoSingleton<ShopInventory>.Instance.AddAmount(Reward[Day]);
        print(Reward[Day]+ " of Day "+ Day + " Submitted");
        // Writes the stored index plus one with a fresh timestamp, so the one-day wait restarts
        // from this claim.
        Day = PlayerPrefs.GetInt(SavedDay);
        PlayerPrefs.SetString(SavedTime, DateTime.Now.ToString());
        PlayerPrefs.SetInt(SavedDay, Day + 1);
        Debug.Log(PlayerPrefs.GetInt(SavedDay));
        print("Saving this date to prefs: " + DateTime.Now);
        Message.instance.CloseMessageBox();
        // Day is still the claimed index here, so claiming index 0 shows DAY 2.
        DayTitle.text = "DAY " + (Day + 2);
        if (Day + 1 < Reward.Length)
            RewardText.text= "NEXT BONUS: \n" + Reward[Day+1] + " POINTS";
        // Day now names the next bonus, as Start leaves it, for a later claim in this session.
        Day++;

    }
    void Timer()
    {

        if (PlayerPrefs.HasKey(SavedDay))
        {
            OldTime = Convert.ToDateTime(PlayerPrefs.GetString(SavedTime));
            CurrentTime = DateTime.Now;
            Span = CurrentTime.Subtract(OldTime);
            // Whole seconds left until the next day mark.
            int Left = 86400 - (int)Span.TotalSeconds % 86400;
            if ((Span.Days < 1)&&(_TimeRemainText!=null))
            {
                // Counts down from the last save. For example, 3h 20m 10s elapsed shows 20:39:50.
                _TimeRemainText.text= "TIME REMAINS: \n" + (Left / 3600).ToString("00") + ":" + (Left / 60 % 60).ToString("00") + ":" + (Left % 60).ToString("00");
                
            }
            // While one to two whole days have passed, the bonus message is raised on every tick.
            if (Span.Days >= 1 && Span.Days < 2)
            {
                print("TIME REMAINS: \n"+(Left / 3600) + ":" + (Left / 60 % 60) + ":" + (Left % 60));
                if (_TimeRemainText != null)
                    _TimeRemainText.text = "TIME REMAINS: \n" + (Left / 3600).ToString("00") + ":" + (Left / 60 % 60).ToString("00") + ":" + (Left % 60).ToString("00");
                if (Day < Reward.Length) {
                    Message.instance.ShowResultMessage("CONGRATULATIONS! YOU GOT " + Reward[Day] + " AS DAILY BONUS REWARD", MessageboxCase.DailyBonus);
                }
            }
            else if (Span.Days >= 2 || Span.Days<0)
            {
                // Two or more days, or a clock set before the saved time, wipes progress back to
                // day 1.
                Deactivate();
            }
        }
    }
	public void Deactivate()
	{
        Debug.Log("Deactivate");
		PlayerPrefs.DeleteKey(SavedTime);
		PlayerPrefs.DeleteKey(SavedDay);
        // Only the title resets here; RewardText keeps its last value.
        DayTitle.text = "DAY 1";
    }
}
