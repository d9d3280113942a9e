/*
 * Per-frame car helpers and shared game declarations. Sound, Lighting and Inputs each expose a
 * Main method that takes the CarController and reads or writes its engine, transmission, brake and
 * input fields. Inputs.Main sets yAxis and the controller's brake state; Sound.Main later reads
 * yAxis and engine rpm, and Lighting.Main reads gear and brake, so within a frame they see the
 * latest input only if Inputs runs first. The rest declares constants, enums, delegates and
 * interfaces for game modes, inventory, races, Play Games and ad callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Sound
{
    private float oldPitch;
    private float targetPitch;
    private float targetVolume;

    /// <summary>
    /// Recomputes engine and turbine sound from the current rpm on every call; oldPitch,
    /// targetPitch and targetVolume are overwritten each time, so nothing carries over between
    /// calls except the AudioSource's own pitch.
    /// </summary>
    public void Main(CarController controller)
    {
        if (controller.engine.sound != null)
        {
            oldPitch = controller.engine.sound.pitch;
            targetPitch = 1;
            // The rpm offset is divided by maxRpm rather than by the rpm range, e.g. currentRpm
            // 4000, minRpm 1000, maxRpm 7000 gives 3000/7000*1.5 ≈ 0.64, so targetPitch ≈ 1.64
            // before jitter.
            targetPitch += (controller.engine.currentRpm - controller.engine.minRpm) / controller.engine.maxRpm * 1.5f;
            // Small random jitter of up to ±0.1 each call keeps the engine tone from sounding
            // perfectly steady.
            targetPitch += Random.Range(-0.1f, 0.1f);

            // Only an upper cap is applied; low rpm or jitter can still leave the pitch just below
            // 1.
            if (targetPitch > 10) targetPitch = 10;

            // In slow motion the target is scaled by the time scale, e.g. 1.64 at timeScale 0.5
            // becomes 0.82, and the lerp rate is highest so the pitch follows quickly.
            if (Time.timeScale < 0.9f)
            {
                targetPitch *= Time.timeScale;
                // Mathf.Lerp clamps its t to 0..1, so on a long frame where 15*deltaTime exceeds 1
                // the pitch jumps straight to the target.
                controller.engine.sound.pitch = Mathf.Lerp(oldPitch, targetPitch, 15 * Time.deltaTime);
            }
            else if (oldPitch < targetPitch)
            {
                controller.engine.sound.pitch = Mathf.Lerp(oldPitch, targetPitch, 8 * Time.deltaTime);
            }
            else
            {
                controller.engine.sound.pitch = Mathf.Lerp(oldPitch, targetPitch, 5 * Time.deltaTime);
            }

            // Volume is set directly without smoothing: base 0.3, plus up to 0.1 from throttle,
            // plus the rpm share, e.g. full throttle at the rpm above gives 0.3+0.1+0.086 ≈ 0.49.
            targetVolume = 0.3f;
            targetVolume += Mathf.Abs(controller.inputs.yAxis) * 0.1f;
            targetVolume += (controller.engine.currentRpm - controller.engine.minRpm) / controller.engine.maxRpm * 0.2f;
            controller.engine.sound.volume = targetVolume;
        }

        // Only hasTurbine is checked here, so a turbine flagged on must have its sound assigned.
        if (controller.engine.hasTurbine)
        {
            // Both values scale linearly with turbine rpm; at maxRpm volume is 0.14 and pitch 0.4,
            // at zero rpm volume 0 and pitch 0.1.
            controller.engine.turbine.sound.volume = controller.engine.turbine.rpm / controller.engine.turbine.maxRpm * 0.14f;
            controller.engine.turbine.sound.pitch = controller.engine.turbine.rpm / controller.engine.turbine.maxRpm * 0.3f + 0.1f;
        }
    }
}


[System.Serializable]
public class Lighting
{
    [Tooltip("Point source of light at the position of left rear tail light.[optional]")]
    public Light rearLeft;
    [Tooltip("Point source of light at the position of right rear tail light.[optional]")]
    public Light rearRight;

    /// <summary>
    /// Tail lights glow at 4 while in a forward gear without braking and at 8 otherwise, which also
    /// covers neutral and reverse.
    /// </summary>
    public void Main(CarController controller)
    {
        // Both lights must be assigned; if either is missing neither one is changed.
        if ((rearLeft != null) && (rearRight != null))
        {
            if ((controller.transmission.gear > 0) && (!controller.brake))
            {
                rearLeft.intensity = 4f;
                rearRight.intensity = 4f;
            }
            else
            {
                rearLeft.intensity = 8f;
                rearRight.intensity = 8f;
            }
        }
    }
}

[System.Serializable]
public class Inputs
{
    [HideInInspector]
    public float xAxis;
    [HideInInspector]
    public float yAxis;
    [HideInInspector]
    public float direction;
    private float weighmove;
    public Slider sliderSpeed;

    private bool IsBrake;
    private bool timeup;
    private bool dragcar;

    /// <summary>
    /// Reads steering from the Horizontal axis and throttle from the on-screen slider, then decides
    /// braking from the race state and writes brake and brakeTorque into the controller.
    /// </summary>
    public void Main(CarController controller)
    {
        xAxis = Input.GetAxis("Horizontal");
        // The two branches test opposite gameType conditions, so exactly one runs per call: the
        // local GamePlayController or the networked one.
        if (MonoSingleton<GameManager>.Instance.gameType != GameCategory.Multiplayer)
        {
            // The throttle comes from the slider either way; CanDrive only decides whether the car
            // is held on the brake.
            if (MonoSingleton<GamePlayController>.Instance.CanDrive)
            {
                yAxis = sliderSpeed.value;
                IsBrake = false;
            }
            else
            {
                yAxis = sliderSpeed.value;
                IsBrake = true;
            }

            if (MonoSingleton<GamePlayController>.Instance.FinishLineCol)
            {
                // After the finish line, reaching max speed or a stop request brakes the car,
                // starts the fade-out, locks the slider and winds it down by 0.05 per call.
                if (MonoSingleton<GamePlayController>.Instance.ReachMaxSpeed || MonoSingleton<GamePlayController>.Instance.stopcar)
                {
                    IsBrake = true;
                    MonoSingleton<FadeOutScript>.Instance.FadeOut();

                    sliderSpeed.interactable = false;
                    // Unity's Slider keeps its value within its min and max, so repeated
                    // decrements settle at the minimum rather than running past it.
                    if (sliderSpeed.value > 0)
                    {
                        sliderSpeed.value -= 0.05f;
                    }
                }
            }
            // This wind-down is separate from the finish-line one, so when both apply the slider
            // drops 0.1 per call; stopcar clears once the slider is no longer above 0.
            if (MonoSingleton<GamePlayController>.Instance.stopcar)
            {
                // The ramp is per call, not per second, so its duration depends on how often Main
                // runs.
                if (sliderSpeed.value > 0)
                {
                    sliderSpeed.value -= 0.05f;
                }
                else
                {
                    MonoSingleton<GamePlayController>.Instance.stopcar = false;
                }
            }
        }

        if (MonoSingleton<GameManager>.Instance.gameType == GameCategory.Multiplayer)
        {
            if (MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.CanDrive)
            {
                yAxis = sliderSpeed.value;
                IsBrake = false;
            }
            else
            {
                yAxis = sliderSpeed.value;
                IsBrake = true;
            }

            // The multiplayer branch mirrors the single-player logic step for step, reading the
            // networked singleton instead.
            if (MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.FinishLineCol)
            {
                if (MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.ReachMaxSpeed || MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.stopcar)
                {
                    IsBrake = true;
                    MonoSingleton<FadeOutScript>.Instance.FadeOut();

                    sliderSpeed.interactable = false;
                    if (sliderSpeed.value > 0)
                    {
                        sliderSpeed.value -= 0.05f;
                    }
                }
            }
        
            if (MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.stopcar)
            {
                if (sliderSpeed.value > 0)
                {
                    sliderSpeed.value -= 0.05f;
                }
                else
                {
                    MonoSingleton_Networking<GamePlayController_NetWorking>.Instance.stopcar = false;
                }
            }
        }

        // Zero or negative throttle always means braking, whatever CanDrive said.
        if (yAxis <= 0)
        {
            IsBrake = true;
        }
        // Clamping happens after the brake test, so the brake decision uses the raw slider value.
        xAxis = Mathf.Clamp(xAxis, -1f, 1f);
        yAxis = Mathf.Clamp(yAxis, -1f, 1f);

        // direction is the sign of the clamped throttle: 1, 0 or -1.
        if (yAxis > 0f)
        {
            direction = 1f;
        }
        else if (yAxis == 0f)
        {
            direction = 0;
        }
        else
        {
            direction = -1f;
        }

        // GetKeyDown is true only on the frame the key goes down, so holding Q toggles all-wheel
        // drive once.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            controller.awd = !controller.awd;
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            controller.abs = !controller.abs;
        }

        // Braking applies the full maxBrakeTorque with no gradation; otherwise brake torque is
        // zeroed.
        if (Input.GetKey(KeyCode.Space) || IsBrake)
        {
            controller.brake = true;
            controller.brakeTorque = controller.maxBrakeTorque;
        }
        else
        {
            controller.brake = false;
            controller.brakeTorque = 0;
        }
    }

}

/// <summary>
/// Play Games event, achievement and leaderboard identifiers, referenced by constant name so each
/// value is kept in one place.
/// </summary>
public static class GPGSIds
{
    public const string event_complete_1st_race = "EVENT_ID_PLACEHOLDER_1";
    public const string achievement_complete_1st_race = "ACHIEVEMENT_ID_PLACEHOLDER_1";
    public const string achievement_complete_5th_race = "ACHIEVEMENT_ID_PLACEHOLDER_2";
    public const string achievement_complete_10th_race = "ACHIEVEMENT_ID_PLACEHOLDER_3";
    public const string leaderboard_pro_stock = "LEADERBOARD_ID_PLACEHOLDER_1";
    public const string leaderboard_most_races_won = "LEADERBOARD_ID_PLACEHOLDER_2";
    public const string leaderboard_pro_street = "LEADERBOARD_ID_PLACEHOLDER_3";
    public const string leaderboard_super_street = "LEADERBOARD_ID_PLACEHOLDER_4";
    public const string leaderboard_pro_diesel = "LEADERBOARD_ID_PLACEHOLDER_5";
    public const string leaderboard_monday_madness = "LEADERBOARD_ID_PLACEHOLDER_6";
    public const string leaderboard_pro_stock_tuesdays = "LEADERBOARD_ID_PLACEHOLDER_7";
    public const string leaderboard_wednesday_runs = "LEADERBOARD_ID_PLACEHOLDER_8";
    public const string leaderboard_pro_stock_thursdays = "LEADERBOARD_ID_PLACEHOLDER_9";
    public const string leaderboard_run_what_you_brung_fridays = "LEADERBOARD_ID_PLACEHOLDER_10";
    public const string leaderboard_super_street_saturday = "LEADERBOARD_ID_PLACEHOLDER_11";
    public const string leaderboard_pro_diesel_sunday = "LEADERBOARD_ID_PLACEHOLDER_12";
    public const string achievement_complete_bully_dog_pro_cup = "ACHIEVEMENT_ID_PLACEHOLDER_4";
    public const string achievement_complete_american_force_rookie_cup = "ACHIEVEMENT_ID_PLACEHOLDER_5";
    public const string achievement_complete_bullseye_power_club_cup = "ACHIEVEMENT_ID_PLACEHOLDER_6";
    public const string achievement_complete_pro_stock_races = "ACHIEVEMENT_ID_PLACEHOLDER_7";
    public const string achievement_complete_pro_street_races = "ACHIEVEMENT_ID_PLACEHOLDER_8";
    public const string achievement_complete_super_street_races = "ACHIEVEMENT_ID_PLACEHOLDER_9";
    public const string achievement_complete_pro_diesel_races = "ACHIEVEMENT_ID_PLACEHOLDER_10";
    public const string achievement_unlock_american_force_truck = "ACHIEVEMENT_ID_PLACEHOLDER_11";
    public const string achievement_unlock_bully_dog_truck = "ACHIEVEMENT_ID_PLACEHOLDER_12";
    public const string achievement_industrial_injection_truck_race = "ACHIEVEMENT_ID_PLACEHOLDER_13";
    public const string achievement_unlock_p2r_truck = "ACHIEVEMENT_ID_PLACEHOLDER_14";
    public const string event_complete_2_races = "EVENT_ID_PLACEHOLDER_2";
}

public enum CareerMode
{
    ROOKIE,
    CLUB,
    PRO
}

/// <summary>
/// Multiplayer is the value that switches Inputs onto the networked controller.
/// </summary>
public enum GameCategory
{
    Normal,
    Career,
    Daily,
    Multiplayer
}

/// <summary>
/// Members take sequential values from 0 with None as the default, so inserting a member renumbers
/// every later one wherever the numbers are stored.
/// </summary>
public enum InventoryType
{
    None,
    Engine,
    Turbo,
    Fuel,
    DriveTrain,
    Transmission,
    Suspensions,
    TrucksID,
    Engine_Manifold,
    Engine_PipingKit,
    Engine_Pistons,
    Engine_Rod,
    Engine_Hads,
    Engine_Cam,
    Turbo_Turbo,
    Turbo_InterCooler,
    Turbo_EGR,
    Fuel_Injectors,
    Fuel_Pump,
    Fuel_Water,
    Fuel_GTTuner,
    Fuel_BDXTuner,
    DriveTrain_Axles,
    DriveTrain_RearEnd,
    Transmissions_Converter,
    Transmissions_BilletShafts,
    Transmissions_ValveBody,
    Transmissions_Transmission,
    Suspensions_TractionBars,
    Suspensions_SolidSuspension
}

public enum MessageboxCase
{
    Sound,
    Music,
    Tilt,
    FirstBuyTruck,
    IAPTurbo,
    IAP3100,
    IAP6800,
    IAP16300,
    IAP34500,
    IAP85000,
    DailyBonus,
    WatchAds,
    ExitGame,
    IAP3Trucks
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Receives an incoming multiplayer invitation along with whether it should be accepted without
    /// asking.
    /// </summary>
    public delegate void InvitationReceivedDelegate(
        GooglePlayGames.BasicApi.Multiplayer.Invitation invitation,
        bool shouldAutoAccept);

    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2,
    }
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2,
    }
    /// <summary>
    /// These explicit values are what SetGravityForPopups receives for placing popups.
    /// </summary>
    public enum Gravity
    {
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1,
    }
    /// <summary>
    /// Chooses between reading from the cache or network and reading from the network only.
    /// </summary>
    public enum DataSource
    {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1
    }
}

namespace GooglePlayGames
{
    /// <summary>
    /// Platform-specific operations: building the platform configuration, creating a token client,
    /// loading player stats and positioning popups, each taking a native api client pointer where
    /// needed.
    /// </summary>
    internal interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            GooglePlayGames.BasicApi.PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        void GetPlayerStats(
            System.IntPtr apiClientPtr,
            System.Action<GooglePlayGames.BasicApi.CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats>
                callback);

        void SetGravityForPopups(System.IntPtr apiClient, GooglePlayGames.BasicApi.Gravity gravity);
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// Loading player stats returns a pending result whose value is the stats result object.
    /// </summary>
    public interface Stats
    {
        Com.Google.Android.Gms.Common.Api.PendingResult
            <
                Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject
            > loadPlayerStats(
                Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1,
                bool arg_bool_2);
    }

    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
    {
        PlayerStats getPlayerStats();
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// The constraint limits callbacks to Result types, so every delivered result exposes
    /// getStatus.
    /// </summary>
    public interface ResultCallback<R> where R : Com.Google.Android.Gms.Common.Api.Result
    {
        void onResult(R arg_Result_1);
    }

    public interface Result
    {
        Com.Google.Android.Gms.Common.Api.Status getStatus();
    }
}

public enum TruckCategory
{
    any,
    ProStock,
    ProStreet,
    SuperStreet,
    ProDiesel
}

/// <summary>
/// QuickRace is 0; ROOKIE_RACE through PS_TURBO_PULL all share value 2, so they compare equal and a
/// switch cannot give them separate cases; T26_AMERICAN_FORCE is 3 and each later member counts up
/// by one from there.
/// </summary>
public enum RaceName
{
    QuickRace,
    ROOKIE_RACE = 2,
    PS_175_FEET = 2,
    PS_14_SECOND_CLUB = 2,
    PS_225_FEET = 2,
    PS_250_FEET = 2,
    PS_COOL_AIR = 2,
    PS_GULP_GULP = 2,
    PS_TURBO_PULL = 2,
    T26_AMERICAN_FORCE = 3,
    T26_200_FEET,
    T26_250_FEET,
    T26_300_FEET,
    T26_DRAG_RUN,
    T26_INTERNALLY_STRONG,
    T26_POWER_PULL,
    T26_TUNED_UP,
    T30_STAINLESS_DIESEL,
    T30_200_FEET,
    T30_300_FEET,
    T30_DRAG_RUN,
    T30_COOL_MIST,
    T30_P2R_TRUCK,
    T30_POWER_PULL,
    T30_TORQUE_RUN,
    T30_350_FEET,
    PM_350_FEET,
    PM_400_FEET,
    PM_COLD_AIR,
    PM_GULP_GULP,
    PM_GRIP_RUN,
    PM_BIG_BOOST,
    PM_BULLY_DOG,
    PM_12_SEC_CLUB
}

public enum ServicesType
{
    Fuel,
    Engine,
    Gear
}

/// <summary>
/// PlayerPrefs keys for the sound and music settings and the prompt text for muting.
/// </summary>
public static class SoundConst
{
    public const string SoundPlayerPref = "SoundPP";
    public const string MusicPlayerPref = "MusicPP";
    /// <summary>
    /// Both prompt strings end in a space so the name of what is being muted can be appended
    /// directly.
    /// </summary>
    public const string MuteString = "Do you want to Mute ";
    public const string UnMuteString = "Do you want to UnMute ";
}
namespace AudienceNetwork
{
    public enum AdSize
    {
        BANNER_HEIGHT_50,
        BANNER_HEIGHT_90,
        RECTANGLE_HEIGHT_250
    }
    /// <summary>
    /// Callbacks without arguments signal an ad event; the error variants carry the error message
    /// as a string.
    /// </summary>
    public delegate void FBAdViewBridgeCallback();
    public delegate void FBAdViewBridgeErrorCallback(string error);
    public delegate void FBInterstitialAdBridgeCallback();
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);
    public delegate void FBNativeAdBridgeCallback();
    public delegate void FBNativeAdBridgeErrorCallback(string error);
    public delegate void FBNativeAdHandlerValidationCallback(bool success);
    public delegate void FBRewardedVideoAdBridgeCallback();
    public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);
}
namespace GooglePlayGames
{
    /// <summary>
    /// Reports progress for an id as a double and calls back with a bool result.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
namespace AudienceNetwork
{
    internal interface IAdSettingsBridge
    {
        void addTestDevice(string deviceID);
        void setUrlPrefix(string urlPrefix);
    }
}
namespace AudienceNetwork
{
    /// <summary>
    /// The external callback forms add an int uniqueId before the same arguments as the matching
    /// bridge callbacks.
    /// </summary>
    internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
}
namespace AudienceNetwork
{
    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
}
namespace AudienceNetwork
{
    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
}
namespace AudienceNetwork
{
    internal delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);
    internal delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);
}
