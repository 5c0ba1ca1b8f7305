/*
 * Reads the app's configuration from the appcfg resource category. Init compares its version with
 * the last_version stored in the ralbevex category to tell whether this run follows an update,
 * then stores the current version. The accessors only return what Init worked out, so Init must
 * run first.
 */
using UnityEngine;

namespace RalbeVex.Public
{
    /// <summary>
    /// The app's configuration (Data/appcfg: version, ver_string, support_mail) and whether this
    /// is the first run after an update.
    /// </summary>
    public static class AY_RalbeVex
    {
        private static int versionBeforeUpdate;
        private static bool justUpdated;

        public static void Init()
        {
            AY_Data.Reload();
            AY_Data.AddResourceCategory("appcfg", "Data/appcfg");
            int version = AY_Data.GetInt("appcfg", "version", 0);
            int lastVersion = AY_Data.GetInt("ralbevex", "last_version", -1);
            // A first run finds no stored version (-1) and is not an update. A stored 3 with a
            // configured 4 gives justUpdated true and versionBeforeUpdate 3.
            justUpdated = lastVersion >= 0 && lastVersion < version;
            versionBeforeUpdate = lastVersion >= 0 ? lastVersion : version;
            AY_Data.SetInt("ralbevex", "last_version", version);
        }

        public static bool IsJustUpdated()
        {
            return justUpdated;
        }

        public static int GetVersionBeforeUpdate()
        {
            return versionBeforeUpdate;
        }

        public static void SendSupportMail()
        {
            Application.OpenURL("mailto:" + AY_Data.GetString("appcfg", "support_mail", string.Empty)
                + "?subject=" + System.Uri.EscapeDataString("Support " + AY_Data.GetString("appcfg", "ver_string", string.Empty)));
        }
    }
}
