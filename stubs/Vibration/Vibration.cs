// Stand-in for the phone's vibration motor: there is no device here, so a vibration is only
// counted and logged.
public static class Vibration
{
    public static int count;

    public static void Vibrate(long milliseconds)
    {
        count++;
        UnityEngine.Debug.Log("Vibrate " + milliseconds + " ms");
    }
}
