/*
 * Win32 rectangle stored as its left, top, right and bottom edge coordinates.
 */
namespace ACT.Win32Api;

#pragma warning disable CS0649
internal struct RECT
{
	public int left;
	public int top;
	public int right;
	public int bottom;
}
