// Stand-in for Odin Inspector (Sirenix.OdinInspector), a Unity editor add-on: only the attribute
// that src/ uses, carrying its setting; nothing draws it here.
namespace Sirenix.OdinInspector
{
    [System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property)]
    public class ListDrawerSettingsAttribute : System.Attribute
    {
        public int NumberOfItemsPerPage;
    }
}
