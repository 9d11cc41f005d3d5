/*
 * Provides the resource root directory as a lazily cached path.
 */
using UnityEngine;

/// <summary>
/// GlobalParam.
/// </summary>
public class GlobalParam {

    private static string s_resdir = null;

    /// <summary>
    /// 资源test目录.
    /// </summary>
    /// <value>The asset bundle path.</value>
    public static string ResDir
    {
        get
        {
            // The path is worked out on first read and then reused. In the editor it is the
            // project's data path; in a player build it is the writable persistent data path. Both
            // get a trailing slash.
            if (s_resdir == null)
            {
                if (Application.isEditor)
                {
                    s_resdir = Application.dataPath + "/";
                }
                else
                {
                    s_resdir = Application.persistentDataPath + "/";
                }
            }

            return s_resdir;
        }
    }

}
