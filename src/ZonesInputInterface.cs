/*
 * Turns TouchInterface events into driving flags and axes that other code reads from public
 * fields. ProcessEvent maps swipes to throttle, brake, reverse and weapons, and maps edge-zone
 * touches to steering. Update ramps the steering and drops Action1 when the first weapon hits max
 * heat. Everything resets while time is paused and on each respawn.
 */
using UnityEngine;

public class ZonesInputInterface : MonoBehaviour
{
    public float ForwardAxisChange = 0.25f;
    public float BackwardAxisChange = 0.25f;
    public bool Forward, Backward;
    public float ForwardAxis, BackwardAxis;

    public bool Left, Right;
    public float SteerSpeed = 1;
    private float steer;
    public float Steer;
    public float SteerThreshold = 0.5f;

    public bool Action1, Action2;
    public bool Brake;

    private TouchInterface touchInterface;

    private void Start()
    {
        touchInterface = GetComponent<TouchInterface>();

        touchInterface.OnEvent.AddListener((info) =>
        {
            ProcessEvent(info);
        });

        PlayerRespawner.Instance.OnRespawn.AddListener(() =>
        {
            Reset();
        });
    }

    private void ResetBrake()
    {
        Brake = false;
    }

    private void ProcessEvent(TouchInfo info)
    {
        Debug.Log("Here is event: " + info.Type);

        if (info.Type == ETouchEventType.Swipe)
        {
            //Forward
            if (info.SwipeDir == ESwipeDir.ToTop)
            {
                Forward = true;
                Backward = false;
                // Each up swipe adds ForwardAxisChange with no cap here, so four swipes at 0.25
                // give 1.0 and five give 1.25.
                ForwardAxis += ForwardAxisChange;
                BackwardAxis = 0;
            }
            //Back
            if (info.SwipeDir == ESwipeDir.ToBottom)
            {
                // A down swipe while moving forward gives a half-second brake pulse instead of
                // reverse; a further down swipe starts reversing.
                if (Forward)
                {
                    Forward = false;
                    ForwardAxis = 0;
                    Brake = true;
                    Invoke("ResetBrake", 0.5f);
                }
                else
                {
                    Backward = true;
                    ForwardAxis = 0;
                    BackwardAxis += BackwardAxisChange;
                }
            }
            //Weapon1
            if (info.SwipeDir == ESwipeDir.ToLeft)
            {
                // Zones below 2 form one half and zones of 2 or more the other. A left swipe in
                // the higher half fires Action2 for 0.25 s, restarting the timer on repeat swipes.
                if (info.CurHorizontalZone < 2)
                    Action1 = false;
                else
                {
                    Action2 = true;
                    CancelInvoke("ClearAction2");
                    Invoke("ClearAction2", 0.25f);
                }
            }
            //Weapon2
            if (info.SwipeDir == ESwipeDir.ToRight && info.CurHorizontalZone < 2)
            {
                Action1 = true;
            }
        }

        if (info.Type == ETouchEventType.Stay)
        {
            // Only the outer zones 0 and 3 start steering, while leaving any zone of the matching
            // half stops it.
            if (info.CurHorizontalZone == 0)
                Left = true;
            if (info.CurHorizontalZone == 3)
                Right = true;
        }

        if (info.Type == ETouchEventType.Leaved)
        {
            if (info.PrevHorizontalZone < 2)
                Left = false;
            if (info.PrevHorizontalZone >= 2)
                Right = false;
        }
    }

    private void ClearAction2()
    {
        Action2 = false;
    }

    /// <summary>
    /// Leaves ForwardAxis, BackwardAxis, Brake and the private ramp value unchanged.
    /// </summary>
    private void Reset()
    {
        Forward = false;
        Backward = false;

        Left = false;
        Right = false;

        Action1 = false;
        Action2 = false;
        Steer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 0) //Game is paused 
        {
            Reset();
            return;
        }

        if (Action1)
        {
            if (CarManager.PlayerInstance.FirstWeapon != null)
            {
                if (CarManager.PlayerInstance.FirstWeapon.HeatWeapon.CurrentHeat >=
                    CarManager.PlayerInstance.FirstWeapon.HeatWeapon.MaxHeat)
                {
                    Action1 = false;
                }
            }
        }

        if (Left)
            steer -= SteerSpeed*Time.deltaTime;
        if (Right)
            steer += SteerSpeed*Time.deltaTime;
        if (!Left && !Right)
            steer = 0;

        steer = Mathf.Clamp(steer, -1, 1);

        // SteerThreshold acts as a dead zone. With SteerSpeed 1 and threshold 0.5, Steer stays 0
        // for the first half second of holding, then follows the ramp up to 1.
        if (Mathf.Abs(steer) > SteerThreshold)
            Steer = steer;
        else
            Steer = 0;
    }
}
