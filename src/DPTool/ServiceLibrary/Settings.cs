/*
 * Answers driver questions from the static adapter fields and treats a null adapter name as no
 * driver; in that case no family name is written and the Iris check is false.
 */
using IgfxDriver;

namespace ServiceLibrary
{
    public struct GRAPHICS_FAMILY_NAME
    {
        public uint eFamilyName;
    }
    public static class Settings
    {
        // false when no driver answers
        public static bool GetDisplayDriverInformation(ref GRAPHICS_FAMILY_NAME fm)
        {
            if (Driver.AdapterName == null)
                return false;
            fm.eFamilyName = Driver.FamilyName;
            return true;
        }

        public static bool IsIrisGraphics()
        {
            return Driver.AdapterName != null && Driver.AdapterName.Contains("Iris");
        }
    }
}
