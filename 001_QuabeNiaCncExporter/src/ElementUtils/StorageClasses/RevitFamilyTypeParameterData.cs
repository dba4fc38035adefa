using Autodesk.Revit.DB;
using QuabeNia.Utilities.Extensions;

namespace QuabeNia.ElementUtils.StorageClasses
{
    public static class RevitFamilyTypeParameterData
    {
        /// <summary>
        /// The usage values of a frame member's family type.
        /// </summary>
        public static class WallStud
        {
            public const string StudValue = "Stud";
            public const string LogValue = "Log";
            public const string TrussLogValue = "TrussLog";

            public static string UsageOf(FamilyInstance member) =>
                member?.Symbol.GetParameterValueString(CncExporter.Properties.Resources.RememberSelectionUserData_Key_WallStud_Usage);
        }
    }
}
