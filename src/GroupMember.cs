/*
 * Reads a list view group's index through a non-public ListViewGroup property found by reflection.
 * A member without a group falls back to its default index, and a value that is not an int gives
 * -1.
 */
#region Imports

using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

#endregion Imports

#region GroupMember

public sealed partial class GroupMember
{
    /// <summary>
    /// Gets group index.
    /// </summary>
    public int GetGroupIndex() {
        if (GetGroup() == null) return GetDefaultIndex();
        // The PropertyInfo is looked up once, stored in a field, and reused by later calls.
        if (groupIndexProperty == null) {
            groupIndexProperty = typeof(ListViewGroup).GetProperty(StringTable.Get(1483896510), BindingFlags.Instance | BindingFlags.NonPublic);
            Debug.Assert(groupIndexProperty != null);
        }
        var ret = groupIndexProperty.GetValue(GetGroup(), null) as int?;
        return (ret == null) ? -1 : ret.Value;
    }
}

#endregion
