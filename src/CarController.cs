using UnityEngine;

[System.Serializable]
public class Engine
{
    public AudioSource sound;
    public float currentRpm, minRpm = 1000, maxRpm = 6000;
    public bool hasTurbine;
    public Turbine turbine = new Turbine();
    [Tooltip("Motor torque per wheel at full throttle, one per gear; taken from the selected truck.")]
    public float[] powerArray = new float[6];
}

[System.Serializable]
public class Turbine
{
    public AudioSource sound;
    public float rpm, maxRpm = 100000;
}

/// <summary>
/// Six forward gears sharing the speed range evenly; 0 is neutral (standing, no throttle).
/// </summary>
[System.Serializable]
public class Transmission
{
    public int gear;
    [Tooltip("Road speed at maxRpm in top gear; the engine gives no torque past it.")]
    public float topSpeed = 50;
}

/// <summary>
/// Each physics step: reads the inputs, drives the wheel colliders, sets gear and RPM from road speed,
/// then runs sound and lights. Once the truck has crossed the line and wound down it ends the race.
/// </summary>
public class CarController : MonoBehaviour
{
    public Engine engine = new Engine();
    public Transmission transmission = new Transmission();
    public Inputs inputs = new Inputs();
    public Sound sound = new Sound();
    public Lighting lighting = new Lighting();
    public bool brake, awd, abs;
    public float brakeTorque, maxBrakeTorque = 5000;

    Rigidbody body;
    WheelCollider[] wheels;
    bool gameOverCalled;

    void Start()
    {
        body = GetComponent<Rigidbody>();
        wheels = GetComponentsInChildren<WheelCollider>();
        // The selected truck's engine, as GameManager built it for this race.
        if (MonoSingleton<GameManager>.Instance.eng != null) engine.powerArray = MonoSingleton<GameManager>.Instance.eng.powerArray;
    }

    void FixedUpdate()
    {
        inputs.Main(this);

        float speed = Vector3.Dot(body.velocity, transform.forward);
        float gearSpan = transmission.topSpeed / engine.powerArray.Length;
        transmission.gear = speed <= 0.01f && inputs.yAxis <= 0 ? 0 : Mathf.Min(engine.powerArray.Length, 1 + (int)(speed / gearSpan));
        engine.currentRpm = Mathf.Lerp(engine.minRpm, engine.maxRpm, speed / (Mathf.Max(transmission.gear, 1) * gearSpan));
        engine.turbine.rpm = engine.turbine.maxRpm * inputs.yAxis * engine.currentRpm / engine.maxRpm;

        float torque = transmission.gear > 0 && speed < transmission.topSpeed ? engine.powerArray[transmission.gear - 1] * inputs.yAxis : 0;
        foreach (WheelCollider wheel in wheels)
        {
            wheel.motorTorque = torque;
            wheel.brakeTorque = brakeTorque;
        }

        sound.Main(this);
        lighting.Main(this);

        if (!gameOverCalled)
        {
            CallGameOver();
        }
    }

    void CallGameOver()
    {
        if (MonoSingleton<GameManager>.Instance.gameType == GameCategory.Multiplayer)
        {
            GamePlayController_NetWorking controller = MonoSingleton_Networking<GamePlayController_NetWorking>.Instance;
            gameOverCalled = controller.FinishLineCol && !controller.stopcar;
            if (gameOverCalled) controller.InvokeGameOver(2f);
        }
        else
        {
            GamePlayController controller = MonoSingleton<GamePlayController>.Instance;
            gameOverCalled = controller.FinishLineCol && !controller.stopcar;
            if (gameOverCalled) controller.InvokeGameOver(2f);
        }
    }
}
