// Stand-in for the Android permissions plugin's answer for one permission.
public class PermissionResult
{
    public string permission;
    public bool permissionGranted, neverAskAgain;
}
