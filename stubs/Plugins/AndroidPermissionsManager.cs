// Stand-in for the Android permissions plugin (the phone's dialog): a request gets nextAnswer.
using System;
using System.Collections.Generic;

public class AndroidPermissionsManager
{
    public static HashSet<string> granted = new HashSet<string>();
    public static PermissionResult nextAnswer = new PermissionResult { permissionGranted = true };
    public static int openedSettings;

    public static bool IsPermissionGranted(string permission)
    {
        return granted.Contains(permission);
    }

    public static void RequestPermission(string[] permissions, AndroidPermissionCallback callback)
    {
        if (nextAnswer.permissionGranted)
            granted.UnionWith(permissions);
        callback.onResult(Array.ConvertAll(permissions, p => new PermissionResult { permission = p, permissionGranted = nextAnswer.permissionGranted, neverAskAgain = nextAnswer.neverAskAgain }));
    }

    /// <summary>
    /// This stub only counts the calls and opens nothing, whereas the plugin opens the app's system
    /// settings screen.
    /// </summary>
    public static void OpenAppSetting()
    {
        openedSettings++;
    }
}
