/// <summary>
/// Delegates for bool, empty and car-destroyed events, a UnityEvent carrying TouchInfo, and an
/// interface exposing a normalized float value.
/// </summary>
public delegate void BoolEvent(bool value);

public delegate void EmptyEvent();

public delegate void CarDestroyedEvent(CarManager car, CarManager killer);

[System.Serializable]
public class TouchEvent : UnityEngine.Events.UnityEvent<TouchInfo> { }

public interface IFilledValue
{
	float NormalizedValue { get; }
}
