/*
 * Holds a push plugin reference and a flag that starts true.
 */
using UnityEngine;

public class iOSClearBadgeOnResume : MonoBehaviour {

    public iOSPushPlugin PushPlugin;

    private bool state = true;

}
