// The Android side: its activity, none off the device.
public static class AndroidUtil
{
    public static object activity;
}
