using System;

namespace ACT.Win32Api;
/// <summary>
/// Shell file-info request flags; these are bits and may be combined.
/// </summary>
[Flags]
internal enum SHGFIFlags
{
    /// <summary>
    /// Zero, so it is the default when no icon size bit is set and cannot be tested for with a bit
    /// check.
    /// </summary>
    LARGEICON = 0x000000000, // get large icon
    SMALLICON = 0x000000001, // get small icon
    OPENICON = 0x000000002, // get open icon
    SHELLICONSIZE = 0x000000004, // get shell size icon
    PIDL = 0x000000008, // pszPath is a pidl
    USEFILEATTRIBUTES = 0x000000010, // use passed dwFileAttribute
    ICON = 0x000000100, // get icon
    DISPLAYNAME = 0x000000200, // get display name
    TYPENAME = 0x000000400, // get type name
    ATTRIBUTES = 0x000000800, // get attributes
    ICONLOCATION = 0x000001000, // get icon location
    EXETYPE = 0x000002000, // return exe type
    SYSICONINDEX = 0x000004000, // get system icon index
    LINKOVERLAY = 0x000008000, // put a link overlay on icon
    SELECTED = 0x000010000, // show icon in selected state
    ATTR_SPECIFIED = 0x000020000, // get only specified attributes
};
