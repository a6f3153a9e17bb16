/*
 * Loads a native DLL from a folder chosen by the caller and exposes its exported functions as
 * ordinary instance methods. Load looks up each export by name with GetProcAddress, turns the
 * address into a typed delegate and stores it in a private field. Each public method checks
 * disposed_ and then calls its delegate, handing arguments to interop marshaling unchanged. The
 * module handle lives in a SafeHandle subclass, so the DLL stays loaded while this object is
 * undisposed and is freed on Dispose or finalization. The opaque IntPtr handles that the create
 * calls return go back to the caller, who passes them into later calls.
 */
using ACT.Win32Api;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

#pragma warning disable 1591

namespace ACT.ActMapIxtador
{
    /// <summary>
    /// Implements IDisposable because it owns the loaded module. After Dispose every public method
    /// throws ObjectDisposedException, because the stored delegates hold raw addresses into a
    /// module that may no longer be mapped once FreeLibrary has run.
    /// </summary>
    internal class ActMapIxtadorLibrary : IDisposable
    {
        /// <summary>
        /// File name only. Load joins it to the folder given to the constructor, so the constructor
        /// argument is a directory, not the full DLL path.
        /// </summary>
        public const string DllName = "ActMapIXTADOR.dll";
        /// <summary>
        /// Used only as the object name passed to each ObjectDisposedException, so the exception
        /// text identifies this class rather than a caller-supplied name.
        /// </summary>
        private const string ObjectName = "ACT.ActMapIxtador.ActMapIxtadorLib";

        /// <summary>
        /// Full path of the loaded DLL. Load sets it only after LoadLibrary returns a valid handle,
        /// and Dispose(true) sets it back to null, so a non-null value means the module was loaded
        /// and the instance is not yet disposed.
        /// </summary>
        public string Path { get; private set; }

        #region DLLの読み込み
        /// <summary>
        /// CharSet.Ansi without ExactSpelling makes the runtime bind to LoadLibraryA, so the path
        /// is converted to the system ANSI code page and characters outside it cannot be
        /// represented. Returning SafeLibraryHandle lets the marshaler wrap the raw module handle
        /// at once, and SetLastError keeps the Win32 error readable through
        /// Marshal.GetLastWin32Error after a failed load.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern SafeLibraryHandle LoadLibrary(string lpFileName);

        /// <summary>
        /// ExactSpelling is required because kernel32 exports GetProcAddress under exactly this
        /// name, with no A or W variant, and export names are byte strings, hence Ansi. Taking the
        /// SafeLibraryHandle instead of a bare IntPtr lets the marshaler keep the handle
        /// referenced, so it cannot be released in the middle of the lookup.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern IntPtr GetProcAddress(SafeLibraryHandle hModule, string lpProcName);

        /// <summary>
        /// Owns the module handle returned by LoadLibrary. When LoadLibrary returns, the marshaler
        /// creates an instance through the public parameterless constructor and stores the raw
        /// handle in it. The module is freed through ReleaseHandle when the handle is disposed or
        /// finalized.
        /// </summary>
        private class SafeLibraryHandle : SafeHandle
        {
            /// <summary>
            /// Starts with a zero handle and ownsHandle set to true. ownsHandle is what makes the
            /// runtime call ReleaseHandle, so passing false would leave FreeLibrary uncalled for
            /// this module.
            /// </summary>
            public SafeLibraryHandle() :
                base(IntPtr.Zero, true)
            { }

            /// <summary>
            /// LoadLibrary signals failure by returning NULL, so zero is the only invalid value,
            /// and Load checks it right after the call. SafeHandle does not call ReleaseHandle for
            /// an invalid handle, so a failed load never reaches FreeLibrary.
            /// </summary>
            public override bool IsInvalid
            {
                get
                {
                    return handle == IntPtr.Zero;
                }
            }

            /// <summary>
            /// Declared inside the handle class so that the module is freed only through the
            /// handle's own release path. It takes the raw IntPtr because it runs while the
            /// SafeHandle itself is being released.
            /// </summary>
            [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
            private static extern bool FreeLibrary(IntPtr hModule);

            /// <summary>
            /// The runtime calls this at most once per handle, from Dispose or from the handle's
            /// own finalizer. FreeLibrary decrements the module's load count, and its bool result
            /// tells the runtime whether the release succeeded.
            /// </summary>
            protected override bool ReleaseHandle()
            {
                return FreeLibrary(this.handle);
            }
        }

        /// <summary>
        /// Null until Load assigns it. Dispose(bool) disposes it, and from then on every stored
        /// delegate may point into a module that has been unloaded.
        /// </summary>
        private SafeLibraryHandle handle_;

        /// <summary>
        /// One field per export. Load fills each one once and nothing else assigns them. Each field
        /// holds a delegate over a raw native address, so it is valid only while handle_ keeps the
        /// module loaded, and the disposed_ check in every public method guards each use.
        /// </summary>
        private MAPGSI_GetVersion_Delegate MAPGSI_GetVersion_;
        private MAPGSI_Initialize_Delegate MAPGSI_Initialize_;
        private MAPGSI_Finalize_Delegate MAPGSI_Finalize_;
        private MAPGSI_GetProxy_Delegate MAPGSI_GetProxy_;
        private MAPGSI_SetProxy_Delegate MAPGSI_SetProxy_;
        /// <summary>
        /// The two create delegates are the only source of the map handle that most of the fields
        /// below expect as their first argument, and MAPGSI_ReleaseMap_ takes that handle back.
        /// </summary>
        private MAPGSI_CreateMap_Delegate MAPGSI_CreateMap_;
        private MAPGSI_CreateMapEx_Delegate MAPGSI_CreateMapEx_;
        private MAPGSI_ReleaseMap_Delegate MAPGSI_ReleaseMap_;
        private MAPGSI_GetHwnd_Delegate MAPGSI_GetHwnd_;
        private MAPGSI_GetDatum_Delegate MAPGSI_GetDatum_;
        private MAPGSI_SetDatum_Delegate MAPGSI_SetDatum_;
        private MAPGSI_GetCenter_Delegate MAPGSI_GetCenter_;
        private MAPGSI_SetCenter_Delegate MAPGSI_SetCenter_;
        private MAPGSI_GetZoom_Delegate MAPGSI_GetZoom_;
        private MAPGSI_SetZoom_Delegate MAPGSI_SetZoom_;
        private MAPGSI_GetMapStyle_Delegate MAPGSI_GetMapStyle_;
        private MAPGSI_SetMapStyle_Delegate MAPGSI_SetMapStyle_;
        private MAPGSI_GetMapStyleInfoCount_Delegate MAPGSI_GetMapStyleInfoCount_;
        private MAPGSI_GetMapStyleInfo_Delegate MAPGSI_GetMapStyleInfo_;
        private MAPGSI_GetOperationMode_Delegate MAPGSI_GetOperationMode_;
        private MAPGSI_SetOperationMode_Delegate MAPGSI_SetOperationMode_;
        private MAPGSI_GetDrawCenterMark_Delegate MAPGSI_GetDrawCenterMark_;
        private MAPGSI_SetDrawCenterMark_Delegate MAPGSI_SetDrawCenterMark_;
        private MAPGSI_GetDrawScale_Delegate MAPGSI_GetDrawScale_;
        private MAPGSI_SetDrawScale_Delegate MAPGSI_SetDrawScale_;
        private MAPGSI_GetSmartLabel_Delegate MAPGSI_GetSmartLabel_;
        private MAPGSI_SetSmartLabel_Delegate MAPGSI_SetSmartLabel_;
        private MAPGSI_DrawMap_Delegate MAPGSI_DrawMap_;
        private MAPGSI_FitBounds_Delegate MAPGSI_FitBounds_;
        private MAPGSI_FitBoundsZoomOutOnly_Delegate MAPGSI_FitBoundsZoomOutOnly_;
        private MAPGSI_PageScroll_Delegate MAPGSI_PageScroll_;
        private MAPGSI_Print_Delegate MAPGSI_Print_;
        private MAPGSI_PrintDC_Delegate MAPGSI_PrintDC_;
        private MAPGSI_ClearCache_Delegate MAPGSI_ClearCache_;
        private MAPGSI_LoadWorkspace_Delegate MAPGSI_LoadWorkspace_;
        private MAPGSI_SaveWorkspace_Delegate MAPGSI_SaveWorkspace_;
        private MAPGSI_ConvertToLonLat_Delegate MAPGSI_ConvertToLonLat_;
        private MAPGSI_HitTest_Delegate MAPGSI_HitTest_;
        private MAPGSI_AddLayer_Delegate MAPGSI_AddLayer_;
        private MAPGSI_RemoveLayer_Delegate MAPGSI_RemoveLayer_;
        private MAPGSI_GetLayerCount_Delegate MAPGSI_GetLayerCount_;
        private MAPGSI_GetLayerInfo_Delegate MAPGSI_GetLayerInfo_;
        private MAPGSI_SetLayerZOrder_Delegate MAPGSI_SetLayerZOrder_;
        private MAPGSI_SetLayerVisible_Delegate MAPGSI_SetLayerVisible_;
        private MAPGSI_SetLayerSelectable_Delegate MAPGSI_SetLayerSelectable_;
        private MAPGSI_SetLayerShowLabel_Delegate MAPGSI_SetLayerShowLabel_;
        private MAPGSI_ClearObject_Delegate MAPGSI_ClearObject_;
        private MAPGSI_ShowLayerDialog_Delegate MAPGSI_ShowLayerDialog_;
        private MAPGSI_RemoveObjects_Delegate MAPGSI_RemoveObjects_;
        private MAPGSI_SelectObjects_Delegate MAPGSI_SelectObjects_;
        private MAPGSI_DeselectObjects_Delegate MAPGSI_DeselectObjects_;
        private MAPGSI_FindSelectedMarkers_Delegate MAPGSI_FindSelectedMarkers_;
        private MAPGSI_FindSelectedPolylines_Delegate MAPGSI_FindSelectedPolylines_;
        private MAPGSI_FindSelectedPolygons_Delegate MAPGSI_FindSelectedPolygons_;
        private MAPGSI_ImportObjects_Delegate MAPGSI_ImportObjects_;
        private MAPGSI_ExportObjects_Delegate MAPGSI_ExportObjects_;
        private MAPGSI_AddMarker_Delegate MAPGSI_AddMarker_;
        private MAPGSI_GetMarkers_Delegate MAPGSI_GetMarkers_;
        private MAPGSI_SetMarkers_Delegate MAPGSI_SetMarkers_;
        private MAPGSI_ShowIconStyleDialog_Delegate MAPGSI_ShowIconStyleDialog_;
        private MAPGSI_ShowLabelStyleDialog_Delegate MAPGSI_ShowLabelStyleDialog_;
        private MAPGSI_CreateIconBitmap_Delegate MAPGSI_CreateIconBitmap_;
        private MAPGSI_GetIconRect_Delegate MAPGSI_GetIconRect_;
        private MAPGSI_GetLabelRect_Delegate MAPGSI_GetLabelRect_;
        private MAPGSI_CalcLabelOffset_Delegate MAPGSI_CalcLabelOffset_;
        private MAPGSI_DrawSampleIcon_Delegate MAPGSI_DrawSampleIcon_;
        private MAPGSI_DrawSampleLabel_Delegate MAPGSI_DrawSampleLabel_;
        /// <summary>
        /// The point-editing delegates in this group and the matching polygon group take no map
        /// handle. They act only on a struct the caller holds.
        /// </summary>
        private MAPGSI_AddPolylinePoint_Delegate MAPGSI_AddPolylinePoint_;
        private MAPGSI_AddPolylinePoints_Delegate MAPGSI_AddPolylinePoints_;
        private MAPGSI_ClearPolylinePoint_Delegate MAPGSI_ClearPolylinePoint_;
        private MAPGSI_AddPolyline_Delegate MAPGSI_AddPolyline_;
        private MAPGSI_GetPolylines_Delegate MAPGSI_GetPolylines_;
        private MAPGSI_SetPolylines_Delegate MAPGSI_SetPolylines_;
        private MAPGSI_ShowPolylineStyleDialog_Delegate MAPGSI_ShowPolylineStyleDialog_;
        private MAPGSI_DrawSamplePolyline_Delegate MAPGSI_DrawSamplePolyline_;
        private MAPGSI_AddPolygonPoint_Delegate MAPGSI_AddPolygonPoint_;
        private MAPGSI_AddPolygonPoints_Delegate MAPGSI_AddPolygonPoints_;
        private MAPGSI_ClearPolygonPoint_Delegate MAPGSI_ClearPolygonPoint_;
        private MAPGSI_AddPolygon_Delegate MAPGSI_AddPolygon_;
        private MAPGSI_GetPolygons_Delegate MAPGSI_GetPolygons_;
        private MAPGSI_SetPolygons_Delegate MAPGSI_SetPolygons_;
        private MAPGSI_ShowPolygonStyleDialog_Delegate MAPGSI_ShowPolygonStyleDialog_;
        private MAPGSI_DrawSamplePolygon_Delegate MAPGSI_DrawSamplePolygon_;
        /// <summary>
        /// This group, together with the three conversion delegates after the DMS pair, takes an
        /// IntPtr from MAPGSI_CreateItrfObject_ instead of a map handle. The file-conversion and
        /// DMS delegates take neither handle.
        /// </summary>
        private MAPGSI_CreateItrfObject_Delegate MAPGSI_CreateItrfObject_;
        private MAPGSI_DeleteItrfObject_Delegate MAPGSI_DeleteItrfObject_;
        private MAPGSI_GetItrfObjectVersion_Delegate MAPGSI_GetItrfObjectVersion_;
        private MAPGSI_GetMeshDataCount_Delegate MAPGSI_GetMeshDataCount_;
        private MAPGSI_GetItrfMeshDataCount_Delegate MAPGSI_GetItrfMeshDataCount_;
        private MAPGSI_ConvertTokyoToItrf_Delegate MAPGSI_ConvertTokyoToItrf_;
        private MAPGSI_ConvertItrfToTokyo_Delegate MAPGSI_ConvertItrfToTokyo_;
        private MAPGSI_ConvertParamDataFile_Delegate MAPGSI_ConvertParamDataFile_;
        private MAPGSI_ConvertParamDataFileV2_Delegate MAPGSI_ConvertParamDataFileV2_;
        private MAPGSI_ConvertDToDms_Delegate MAPGSI_ConvertDToDms_;
        private MAPGSI_ConvertDmsToD_Delegate MAPGSI_ConvertDmsToD_;
        private MAPGSI_ConvertDatum_Delegate MAPGSI_ConvertDatum_;

        /// <summary>
        /// The delegate types define the native signatures. None carries UnmanagedFunctionPointer,
        /// so the platform default calling convention and default marshaling apply, and every
        /// unannotated bool parameter or return crosses as a 4-byte Win32 BOOL.
        /// GetDelegateForFunctionPointer does not compare a signature with the real export, so a
        /// mismatch shows up only as wrong arguments at call time.
        /// </summary>
        private delegate int MAPGSI_GetVersion_Delegate();
        private delegate bool MAPGSI_Initialize_Delegate();
        private delegate bool MAPGSI_Finalize_Delegate();
        private delegate bool MAPGSI_GetProxy_Delegate(ref ProxyData proxyData);
        private delegate bool MAPGSI_SetProxy_Delegate(ref ProxyData proxyData);
        /// <summary>
        /// Returns an opaque map handle as IntPtr. The string arguments are marshaled to native
        /// strings only for the duration of the call.
        /// </summary>
        private delegate IntPtr MAPGSI_CreateMap_Delegate(string mapId, string cachePath, int datum, IntPtr parent, uint messageId);
        private delegate IntPtr MAPGSI_CreateMapEx_Delegate(string mapId, string cachePath, int datum, IntPtr parent, IntPtr send, uint messageId);
        private delegate bool MAPGSI_ReleaseMap_Delegate(IntPtr map);
        private delegate IntPtr MAPGSI_GetHwnd_Delegate(IntPtr map);
        private delegate bool MAPGSI_GetDatum_Delegate(IntPtr map, ref int datum);
        private delegate bool MAPGSI_SetDatum_Delegate(IntPtr map, int datum);
        private delegate bool MAPGSI_GetCenter_Delegate(IntPtr map, ref double lon, ref double lat);
        private delegate bool MAPGSI_SetCenter_Delegate(IntPtr map, double lon, double lat);
        private delegate int MAPGSI_GetZoom_Delegate(IntPtr map);
        private delegate bool MAPGSI_SetZoom_Delegate(IntPtr map, int zoomLevel);
        private delegate int MAPGSI_GetMapStyle_Delegate(IntPtr map);
        private delegate bool MAPGSI_SetMapStyle_Delegate(IntPtr map, int mapStyleId);
        private delegate int MAPGSI_GetMapStyleInfoCount_Delegate(IntPtr map);
        /// <summary>
        /// [Out] on the delegate's array makes the marshaler copy elements back after the call
        /// without sending the caller's contents in. mapStyleInfoNum travels as a separate count
        /// and is not derived from the array length.
        /// </summary>
        private delegate bool MAPGSI_GetMapStyleInfo_Delegate(IntPtr map, [Out]MapStyleInfo[] mapStyleInfo, int mapStyleInfoNum);
        private delegate int MAPGSI_GetOperationMode_Delegate(IntPtr map);
        private delegate bool MAPGSI_SetOperationMode_Delegate(IntPtr map, int operationMode);
        private delegate bool MAPGSI_GetDrawCenterMark_Delegate(IntPtr map, ref bool drawCenterMark);
        private delegate bool MAPGSI_SetDrawCenterMark_Delegate(IntPtr map, bool drawCenterMark);
        private delegate bool MAPGSI_GetDrawScale_Delegate(IntPtr map, ref bool drawScale);
        private delegate bool MAPGSI_SetDrawScale_Delegate(IntPtr map, bool drawScale);
        private delegate bool MAPGSI_GetSmartLabel_Delegate(IntPtr map, ref bool smartLabel);
        private delegate bool MAPGSI_SetSmartLabel_Delegate(IntPtr map, bool smartLabel);
        private delegate bool MAPGSI_DrawMap_Delegate(IntPtr map);
        /// <summary>
        /// The corner points are passed by value, so the native side works on copies and cannot
        /// change the caller's variables.
        /// </summary>
        private delegate bool MAPGSI_FitBounds_Delegate(IntPtr map, IxtadorPoint ptLeftTop, IxtadorPoint ptRightBottom);
        private delegate bool MAPGSI_FitBoundsZoomOutOnly_Delegate(IntPtr map, IxtadorPoint ptLeftTop, IxtadorPoint ptRightBottom);
        private delegate bool MAPGSI_PageScroll_Delegate(IntPtr map, ScrollDirection scrollDirection);
        private delegate bool MAPGSI_Print_Delegate(IntPtr map, string title);
        /// <summary>
        /// rect is passed by reference, so the export receives a pointer to the caller's RECT and
        /// any change it makes is visible afterwards.
        /// </summary>
        private delegate bool MAPGSI_PrintDC_Delegate(IntPtr map, IntPtr hDC, ref RECT rect);
        private delegate bool MAPGSI_ClearCache_Delegate(IntPtr map);
        private delegate bool MAPGSI_LoadWorkspace_Delegate(IntPtr map, string path);
        private delegate bool MAPGSI_SaveWorkspace_Delegate(IntPtr map, string path);
        private delegate bool MAPGSI_ConvertToLonLat_Delegate(IntPtr map, int x, int y, bool screen, ref double lon, ref double lat);
        /// <summary>
        /// The StringBuilder is marshaled as a writable character buffer whose contents are copied
        /// back after the call. size travels on its own, so the two must be kept consistent by the
        /// caller.
        /// </summary>
        private delegate bool MAPGSI_HitTest_Delegate(IntPtr map, int x, int y, bool screen, StringBuilder id, int size);
        private delegate bool MAPGSI_AddLayer_Delegate(IntPtr map, string layerId, string name, int zOrder, bool visible, bool selectable, bool showLabel);
        private delegate bool MAPGSI_RemoveLayer_Delegate(IntPtr map, string layerId);
        private delegate int MAPGSI_GetLayerCount_Delegate(IntPtr map);
        /// <summary>
        /// Unlike the map-style info delegate, this one returns int, and its array is also [Out],
        /// so only native results are copied into it.
        /// </summary>
        private delegate int MAPGSI_GetLayerInfo_Delegate(IntPtr map, [Out]LayerInfo[] layerInfo, int size);
        private delegate bool MAPGSI_SetLayerZOrder_Delegate(IntPtr map, string layerId, int zOrder);
        private delegate bool MAPGSI_SetLayerVisible_Delegate(IntPtr map, string layerId, bool visible);
        private delegate bool MAPGSI_SetLayerSelectable_Delegate(IntPtr map, string layerId, bool visible);
        private delegate bool MAPGSI_SetLayerShowLabel_Delegate(IntPtr map, string layerId, bool showLabel);
        private delegate bool MAPGSI_ClearObject_Delegate(IntPtr map, string layerId);
        private delegate bool MAPGSI_ShowLayerDialog_Delegate(IntPtr map, IntPtr hWnd);
        /// <summary>
        /// ids is a raw pointer to a block of string pointers built by ConvertStringArrayToIntPtr
        /// instead of a string[]. This lets the class choose the element encoding and decide how
        /// long each string lives.
        /// </summary>
        private delegate bool MAPGSI_RemoveObjects_Delegate(IntPtr map, IntPtr ids, int num);
        private delegate bool MAPGSI_SelectObjects_Delegate(IntPtr map, IntPtr ids, int num);
        private delegate bool MAPGSI_DeselectObjects_Delegate(IntPtr map, IntPtr ids, int num);
        /// <summary>
        /// [In, Out] copies the caller's array in before the call and the elements back afterwards.
        /// The int return is the export's own count.
        /// </summary>
        private delegate int MAPGSI_FindSelectedMarkers_Delegate(IntPtr map, [In, Out] IxtadorMarker[] markers, int num);
        private delegate int MAPGSI_FindSelectedPolylines_Delegate(IntPtr map, [In, Out] IxtadorPolyline[] polylines, int num);
        private delegate int MAPGSI_FindSelectedPolygons_Delegate(IntPtr map, [In, Out] IxtadorPolygon[] polygons, int num);
        private delegate bool MAPGSI_ImportObjects_Delegate(IntPtr map, string layerId, string path, bool overwrite);
        private delegate bool MAPGSI_ExportObjects_Delegate(IntPtr map, string layerId, string path, bool selectedOnly);
        /// <summary>
        /// The marker is passed by reference, so the export reads the caller's struct and any field
        /// it writes comes back.
        /// </summary>
        private delegate bool MAPGSI_AddMarker_Delegate(IntPtr map, string layerId, ref IxtadorMarker marker);
        private delegate int MAPGSI_GetMarkers_Delegate(IntPtr map, string markerId, string layerId, [Out]IxtadorMarker[] markers, int num);
        /// <summary>
        /// With no direction attribute the array uses the default In marshaling and is sent as
        /// input. This differs from the [Out] array on the matching get delegate.
        /// </summary>
        private delegate bool MAPGSI_SetMarkers_Delegate(IntPtr map, IxtadorMarker[] markers, int num);
        private delegate bool MAPGSI_ShowIconStyleDialog_Delegate(IntPtr map, IntPtr hWnd, ref IconStyle iconStyle);
        private delegate bool MAPGSI_ShowLabelStyleDialog_Delegate(IntPtr map, IntPtr hWnd, ref LabelStyle labelStyle);
        /// <summary>
        /// bitmap is a ref IntPtr, so the export can write a new value into the caller's variable.
        /// This class does not track that value.
        /// </summary>
        private delegate bool MAPGSI_CreateIconBitmap_Delegate(IntPtr map, IntPtr hWnd, ref IconStyle iconStyle, ref IntPtr bitmap);
        private delegate bool MAPGSI_GetIconRect_Delegate(IntPtr map, string markerId, bool screen, ref RECT rect);
        private delegate bool MAPGSI_GetLabelRect_Delegate(IntPtr map, string markerId, bool screen, ref RECT rect);
        private delegate bool MAPGSI_CalcLabelOffset_Delegate(IntPtr map, string markerId, int x, int y, ref double offsetX, ref double offsetY);
        private delegate bool MAPGSI_DrawSampleIcon_Delegate(IntPtr hDC, ref RECT rect, ref IconStyle iconStyle);
        private delegate bool MAPGSI_DrawSampleLabel_Delegate(IntPtr hDC, ref RECT rect, ref LabelStyle labelStyle, string text);
        /// <summary>
        /// Takes only the polyline by reference and no map handle. Any fields the export changes
        /// are copied back into the caller's struct.
        /// </summary>
        private delegate bool MAPGSI_AddPolylinePoint_Delegate(ref IxtadorPolyline polyline, double lon, double lat);
        /// <summary>
        /// The double array is passed as a pointer to its first element, and size is a separate
        /// count that is not checked against the array length.
        /// </summary>
        private delegate bool MAPGSI_AddPolylinePoints_Delegate(ref IxtadorPolyline polyline, double[] lonLatArray, int size);
        private delegate bool MAPGSI_ClearPolylinePoint_Delegate(ref IxtadorPolyline polyline);
        private delegate bool MAPGSI_AddPolyline_Delegate(IntPtr map, string layerId, ref IxtadorPolyline polyline);
        private delegate int MAPGSI_GetPolylines_Delegate(IntPtr map, string polylineId, string layerId, [Out]IxtadorPolyline[] polylines, int num);
        private delegate bool MAPGSI_SetPolylines_Delegate(IntPtr map, IxtadorPolyline[] polylines, int num);
        private delegate bool MAPGSI_ShowPolylineStyleDialog_Delegate(IntPtr map, IntPtr hWnd, ref LineStyle lineStyle);
        private delegate bool MAPGSI_DrawSamplePolyline_Delegate(IntPtr hDC, ref RECT rect, ref LineStyle lineStyle);
        private delegate bool MAPGSI_AddPolygonPoint_Delegate(ref IxtadorPolygon polygon, double lon, double lat);
        private delegate bool MAPGSI_AddPolygonPoints_Delegate(ref IxtadorPolygon polygon, double[] lonLatArray, int size);
        private delegate bool MAPGSI_ClearPolygonPoint_Delegate(ref IxtadorPolygon polygon);
        private delegate bool MAPGSI_AddPolygon_Delegate(IntPtr map, string layerId, ref IxtadorPolygon polygon);
        private delegate int MAPGSI_GetPolygons_Delegate(IntPtr map, string polygonId, string layerId, [Out]IxtadorPolygon[] polygons, int num);
        private delegate bool MAPGSI_SetPolygons_Delegate(IntPtr map, IxtadorPolygon[] polygons, int num);
        private delegate bool MAPGSI_ShowPolygonStyleDialog_Delegate(IntPtr map, IntPtr hWnd, ref LineStyle lineStyle, ref FillStyle fillStyle);
        private delegate bool MAPGSI_DrawSamplePolygon_Delegate(IntPtr hDC, ref RECT rect, ref LineStyle lineStyle, ref FillStyle fillStyle);
        /// <summary>
        /// Returns an opaque handle that the following delegates take as their first argument, and
        /// MAPGSI_DeleteItrfObject_ takes it back.
        /// </summary>
        private delegate IntPtr MAPGSI_CreateItrfObject_Delegate();
        private delegate bool MAPGSI_DeleteItrfObject_Delegate(IntPtr itrfObjectHandle);
        private delegate int MAPGSI_GetItrfObjectVersion_Delegate(IntPtr itrfObjectHandle);
        private delegate int MAPGSI_GetMeshDataCount_Delegate(IntPtr itrfObjectHandle);
        private delegate int MAPGSI_GetItrfMeshDataCount_Delegate(IntPtr itrfObjectHandle);
        /// <summary>
        /// out parameters are not copied in, so the caller's initial values are not sent. The
        /// results come back in resultLon and resultLat next to the ConvertResult return.
        /// </summary>
        private delegate ConvertResult MAPGSI_ConvertTokyoToItrf_Delegate(IntPtr itrfObjectHandle, double lon, double lat, out double resultLon, out double resultLat);
        private delegate ConvertResult MAPGSI_ConvertItrfToTokyo_Delegate(IntPtr itrfObjectHandle, double lon, double lat, out double resultLon, out double resultLat);
        /// <summary>
        /// Both file-conversion delegates take only paths and an int version, with no map or other
        /// handle, so they work on any loaded instance.
        /// </summary>
        private delegate bool MAPGSI_ConvertParamDataFile_Delegate(string sourceFilePath, string destinationFilePath, int version);
        private delegate bool MAPGSI_ConvertParamDataFileV2_Delegate(string sourceJgd2000FilePath, string sourceJgd2011FilePath, string destinationFilePath, int version);
        /// <summary>
        /// Both take one double and return one double, with no handle and no success flag.
        /// </summary>
        private delegate double MAPGSI_ConvertDToDms_Delegate(double degree);
        private delegate double MAPGSI_ConvertDmsToD_Delegate(double degree);
        /// <summary>
        /// Uses the same out-result shape as the two named conversions above, but the source and
        /// destination datums are arguments instead of being fixed by the function name.
        /// </summary>
        private delegate ConvertResult MAPGSI_ConvertDatum_Delegate(IntPtr itrfObjectHandle, Datum srcDatum, double lon, double lat, Datum destDatum, out double resultLon, out double resultLat);

        /// <summary>
        /// Any failure while loading, including a missing export, surfaces as ActMapIxtadorException
        /// with the original exception kept as the inner exception.
        /// </summary>
        public ActMapIxtadorLibrary(string path)
        {
            // The try covers the whole of Load. The explicit load-failure exception is also caught
            // here, so a failed LoadLibrary reaches the caller as an ActMapIxtadorException whose
            // inner exception is another ActMapIxtadorException.
            try
            {
                this.Load(path);
            }
            catch (Exception ex)
            {
                // When the constructor throws, the caller gets no reference to dispose. A module
                // loaded before the failure is then freed only when this object's finalizer, or
                // the handle's own finalizer, runs.
                throw new ActMapIxtadorException("コンストラクターで例外が発生しました。", ex);
            }
        }

        /// <summary>
        /// Loads the DLL from the given folder and binds every exported function to a delegate. The
        /// export names passed to GetProcAddress must match the library exactly. A missing export
        /// gives a zero address, and GetDelegateForFunctionPointer then throws, which the
        /// constructor wraps in ActMapIxtadorException. All delegates are bound here in one pass, so a
        /// library that lacks any one export cannot be loaded at all.
        /// </summary>
        private void Load(string path)
        {
            // System.IO.Path is written in full because the class's own Path property hides the
            // type name inside this class. Path.Combine adds a separator when one is needed: a
            // folder of C:\lib gives C:\lib\ActMapIXTADOR.dll.
            var dllPath = System.IO.Path.Combine(path, DllName);
            // A relative result is resolved by LoadLibrary's own search order. If the module is
            // already loaded, LoadLibrary increments its load count, so each instance holds its
            // own reference and disposing one does not free another's.
            this.handle_ = LoadLibrary(dllPath);

            // Checked before Path is set and before any export is bound, so no lookup is attempted
            // against a failed load.
            if (this.handle_.IsInvalid)
                throw new ActMapIxtadorException("ActMapIXTADOR.dllのロードに失敗しました。");

            // Set once the handle is known to be valid but before binding. If an export is missing
            // afterwards the constructor still throws, and the caller never sees this value.
            this.Path = dllPath;

            // Each line below repeats one pattern: look up the export by its exact name, then wrap
            // the address in the matching delegate type. The cast succeeds because
            // GetDelegateForFunctionPointer returns an instance of the requested type. A new
            // export needs its field, its delegate type and a line here, all three.
            this.MAPGSI_GetVersion_ = (MAPGSI_GetVersion_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetVersion"), typeof(MAPGSI_GetVersion_Delegate));
            this.MAPGSI_Initialize_ = (MAPGSI_Initialize_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_Initialize"), typeof(MAPGSI_Initialize_Delegate));
            this.MAPGSI_Finalize_ = (MAPGSI_Finalize_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_Finalize"), typeof(MAPGSI_Finalize_Delegate));
            this.MAPGSI_GetProxy_ = (MAPGSI_GetProxy_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetProxy"), typeof(MAPGSI_GetProxy_Delegate));
            this.MAPGSI_SetProxy_ = (MAPGSI_SetProxy_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetProxy"), typeof(MAPGSI_SetProxy_Delegate));
            this.MAPGSI_CreateMap_ = (MAPGSI_CreateMap_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_CreateMap"), typeof(MAPGSI_CreateMap_Delegate));
            this.MAPGSI_CreateMapEx_ = (MAPGSI_CreateMapEx_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_CreateMapEx"), typeof(MAPGSI_CreateMapEx_Delegate));
            // The release export is bound like every other one. Without it the whole load fails,
            // even though only ReleaseMap calls it.
            this.MAPGSI_ReleaseMap_ = (MAPGSI_ReleaseMap_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ReleaseMap"), typeof(MAPGSI_ReleaseMap_Delegate));
            this.MAPGSI_GetHwnd_ = (MAPGSI_GetHwnd_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetHwnd"), typeof(MAPGSI_GetHwnd_Delegate));
            this.MAPGSI_GetDatum_ = (MAPGSI_GetDatum_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetDatum"), typeof(MAPGSI_GetDatum_Delegate));
            this.MAPGSI_SetDatum_ = (MAPGSI_SetDatum_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetDatum"), typeof(MAPGSI_SetDatum_Delegate));
            this.MAPGSI_GetCenter_ = (MAPGSI_GetCenter_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetCenter"), typeof(MAPGSI_GetCenter_Delegate));
            this.MAPGSI_SetCenter_ = (MAPGSI_SetCenter_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetCenter"), typeof(MAPGSI_SetCenter_Delegate));
            this.MAPGSI_GetZoom_ = (MAPGSI_GetZoom_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetZoom"), typeof(MAPGSI_GetZoom_Delegate));
            this.MAPGSI_SetZoom_ = (MAPGSI_SetZoom_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetZoom"), typeof(MAPGSI_SetZoom_Delegate));
            this.MAPGSI_GetMapStyle_ = (MAPGSI_GetMapStyle_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetMapStyle"), typeof(MAPGSI_GetMapStyle_Delegate));
            this.MAPGSI_SetMapStyle_ = (MAPGSI_SetMapStyle_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetMapStyle"), typeof(MAPGSI_SetMapStyle_Delegate));
            this.MAPGSI_GetMapStyleInfoCount_ = (MAPGSI_GetMapStyleInfoCount_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetMapStyleInfoCount"), typeof(MAPGSI_GetMapStyleInfoCount_Delegate));
            this.MAPGSI_GetMapStyleInfo_ = (MAPGSI_GetMapStyleInfo_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetMapStyleInfo"), typeof(MAPGSI_GetMapStyleInfo_Delegate));
            this.MAPGSI_GetOperationMode_ = (MAPGSI_GetOperationMode_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetOperationMode"), typeof(MAPGSI_GetOperationMode_Delegate));
            this.MAPGSI_SetOperationMode_ = (MAPGSI_SetOperationMode_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetOperationMode"), typeof(MAPGSI_SetOperationMode_Delegate));
            this.MAPGSI_GetDrawCenterMark_ = (MAPGSI_GetDrawCenterMark_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetDrawCenterMark"), typeof(MAPGSI_GetDrawCenterMark_Delegate));
            this.MAPGSI_SetDrawCenterMark_ = (MAPGSI_SetDrawCenterMark_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetDrawCenterMark"), typeof(MAPGSI_SetDrawCenterMark_Delegate));
            this.MAPGSI_GetDrawScale_ = (MAPGSI_GetDrawScale_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetDrawScale"), typeof(MAPGSI_GetDrawScale_Delegate));
            this.MAPGSI_SetDrawScale_ = (MAPGSI_SetDrawScale_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetDrawScale"), typeof(MAPGSI_SetDrawScale_Delegate));
            this.MAPGSI_GetSmartLabel_ = (MAPGSI_GetSmartLabel_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetSmartLabel"), typeof(MAPGSI_GetSmartLabel_Delegate));
            this.MAPGSI_SetSmartLabel_ = (MAPGSI_SetSmartLabel_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetSmartLabel"), typeof(MAPGSI_SetSmartLabel_Delegate));
            this.MAPGSI_DrawMap_ = (MAPGSI_DrawMap_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_DrawMap"), typeof(MAPGSI_DrawMap_Delegate));
            this.MAPGSI_FitBounds_ = (MAPGSI_FitBounds_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_FitBounds"), typeof(MAPGSI_FitBounds_Delegate));
            this.MAPGSI_FitBoundsZoomOutOnly_ = (MAPGSI_FitBoundsZoomOutOnly_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_FitBoundsZoomOutOnly"), typeof(MAPGSI_FitBoundsZoomOutOnly_Delegate));
            this.MAPGSI_PageScroll_ = (MAPGSI_PageScroll_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_PageScroll"), typeof(MAPGSI_PageScroll_Delegate));
            this.MAPGSI_Print_ = (MAPGSI_Print_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_Print"), typeof(MAPGSI_Print_Delegate));
            this.MAPGSI_PrintDC_ = (MAPGSI_PrintDC_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_PrintDC"), typeof(MAPGSI_PrintDC_Delegate));
            this.MAPGSI_ClearCache_ = (MAPGSI_ClearCache_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ClearCache"), typeof(MAPGSI_ClearCache_Delegate));
            this.MAPGSI_LoadWorkspace_ = (MAPGSI_LoadWorkspace_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_LoadWorkspace"), typeof(MAPGSI_LoadWorkspace_Delegate));
            this.MAPGSI_SaveWorkspace_ = (MAPGSI_SaveWorkspace_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SaveWorkspace"), typeof(MAPGSI_SaveWorkspace_Delegate));
            this.MAPGSI_ConvertToLonLat_ = (MAPGSI_ConvertToLonLat_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ConvertToLonLat"), typeof(MAPGSI_ConvertToLonLat_Delegate));
            this.MAPGSI_HitTest_ = (MAPGSI_HitTest_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_HitTest"), typeof(MAPGSI_HitTest_Delegate));
            this.MAPGSI_AddLayer_ = (MAPGSI_AddLayer_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_AddLayer"), typeof(MAPGSI_AddLayer_Delegate));
            this.MAPGSI_RemoveLayer_ = (MAPGSI_RemoveLayer_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_RemoveLayer"), typeof(MAPGSI_RemoveLayer_Delegate));
            this.MAPGSI_GetLayerCount_ = (MAPGSI_GetLayerCount_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetLayerCount"), typeof(MAPGSI_GetLayerCount_Delegate));
            this.MAPGSI_GetLayerInfo_ = (MAPGSI_GetLayerInfo_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetLayerInfo"), typeof(MAPGSI_GetLayerInfo_Delegate));
            this.MAPGSI_SetLayerZOrder_ = (MAPGSI_SetLayerZOrder_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetLayerZOrder"), typeof(MAPGSI_SetLayerZOrder_Delegate));
            this.MAPGSI_SetLayerVisible_ = (MAPGSI_SetLayerVisible_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetLayerVisible"), typeof(MAPGSI_SetLayerVisible_Delegate));
            this.MAPGSI_SetLayerSelectable_ = (MAPGSI_SetLayerSelectable_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetLayerSelectable"), typeof(MAPGSI_SetLayerSelectable_Delegate));
            this.MAPGSI_SetLayerShowLabel_ = (MAPGSI_SetLayerShowLabel_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetLayerShowLabel"), typeof(MAPGSI_SetLayerShowLabel_Delegate));
            this.MAPGSI_ClearObject_ = (MAPGSI_ClearObject_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ClearObject"), typeof(MAPGSI_ClearObject_Delegate));
            this.MAPGSI_ShowLayerDialog_ = (MAPGSI_ShowLayerDialog_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ShowLayerDialog"), typeof(MAPGSI_ShowLayerDialog_Delegate));
            this.MAPGSI_RemoveObjects_ = (MAPGSI_RemoveObjects_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_RemoveObjects"), typeof(MAPGSI_RemoveObjects_Delegate));
            this.MAPGSI_SelectObjects_ = (MAPGSI_SelectObjects_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SelectObjects"), typeof(MAPGSI_SelectObjects_Delegate));
            this.MAPGSI_DeselectObjects_ = (MAPGSI_DeselectObjects_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_DeselectObjects"), typeof(MAPGSI_DeselectObjects_Delegate));
            this.MAPGSI_FindSelectedMarkers_ = (MAPGSI_FindSelectedMarkers_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_FindSelectedMarkers"), typeof(MAPGSI_FindSelectedMarkers_Delegate));
            this.MAPGSI_FindSelectedPolylines_ = (MAPGSI_FindSelectedPolylines_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_FindSelectedPolylines"), typeof(MAPGSI_FindSelectedPolylines_Delegate));
            this.MAPGSI_FindSelectedPolygons_ = (MAPGSI_FindSelectedPolygons_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_FindSelectedPolygons"), typeof(MAPGSI_FindSelectedPolygons_Delegate));
            this.MAPGSI_ImportObjects_ = (MAPGSI_ImportObjects_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ImportObjects"), typeof(MAPGSI_ImportObjects_Delegate));
            this.MAPGSI_ExportObjects_ = (MAPGSI_ExportObjects_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ExportObjects"), typeof(MAPGSI_ExportObjects_Delegate));
            this.MAPGSI_AddMarker_ = (MAPGSI_AddMarker_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_AddMarker"), typeof(MAPGSI_AddMarker_Delegate));
            this.MAPGSI_GetMarkers_ = (MAPGSI_GetMarkers_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetMarkers"), typeof(MAPGSI_GetMarkers_Delegate));
            this.MAPGSI_SetMarkers_ = (MAPGSI_SetMarkers_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetMarkers"), typeof(MAPGSI_SetMarkers_Delegate));
            this.MAPGSI_ShowIconStyleDialog_ = (MAPGSI_ShowIconStyleDialog_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ShowIconStyleDialog"), typeof(MAPGSI_ShowIconStyleDialog_Delegate));
            this.MAPGSI_ShowLabelStyleDialog_ = (MAPGSI_ShowLabelStyleDialog_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ShowLabelStyleDialog"), typeof(MAPGSI_ShowLabelStyleDialog_Delegate));
            this.MAPGSI_CreateIconBitmap_ = (MAPGSI_CreateIconBitmap_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_CreateIconBitmap"), typeof(MAPGSI_CreateIconBitmap_Delegate));
            this.MAPGSI_GetIconRect_ = (MAPGSI_GetIconRect_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetIconRect"), typeof(MAPGSI_GetIconRect_Delegate));
            this.MAPGSI_GetLabelRect_ = (MAPGSI_GetLabelRect_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetLabelRect"), typeof(MAPGSI_GetLabelRect_Delegate));
            this.MAPGSI_CalcLabelOffset_ = (MAPGSI_CalcLabelOffset_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_CalcLabelOffset"), typeof(MAPGSI_CalcLabelOffset_Delegate));
            this.MAPGSI_DrawSampleIcon_ = (MAPGSI_DrawSampleIcon_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_DrawSampleIcon"), typeof(MAPGSI_DrawSampleIcon_Delegate));
            this.MAPGSI_DrawSampleLabel_ = (MAPGSI_DrawSampleLabel_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_DrawSampleLabel"), typeof(MAPGSI_DrawSampleLabel_Delegate));
            this.MAPGSI_AddPolylinePoint_ = (MAPGSI_AddPolylinePoint_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_AddPolylinePoint"), typeof(MAPGSI_AddPolylinePoint_Delegate));
            this.MAPGSI_AddPolylinePoints_ = (MAPGSI_AddPolylinePoints_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_AddPolylinePoints"), typeof(MAPGSI_AddPolylinePoints_Delegate));
            this.MAPGSI_ClearPolylinePoint_ = (MAPGSI_ClearPolylinePoint_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ClearPolylinePoint"), typeof(MAPGSI_ClearPolylinePoint_Delegate));
            this.MAPGSI_AddPolyline_ = (MAPGSI_AddPolyline_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_AddPolyline"), typeof(MAPGSI_AddPolyline_Delegate));
            this.MAPGSI_GetPolylines_ = (MAPGSI_GetPolylines_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetPolylines"), typeof(MAPGSI_GetPolylines_Delegate));
            this.MAPGSI_SetPolylines_ = (MAPGSI_SetPolylines_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetPolylines"), typeof(MAPGSI_SetPolylines_Delegate));
            this.MAPGSI_ShowPolylineStyleDialog_ = (MAPGSI_ShowPolylineStyleDialog_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ShowPolylineStyleDialog"), typeof(MAPGSI_ShowPolylineStyleDialog_Delegate));
            this.MAPGSI_DrawSamplePolyline_ = (MAPGSI_DrawSamplePolyline_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_DrawSamplePolyline"), typeof(MAPGSI_DrawSamplePolyline_Delegate));
            this.MAPGSI_AddPolygonPoint_ = (MAPGSI_AddPolygonPoint_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_AddPolygonPoint"), typeof(MAPGSI_AddPolygonPoint_Delegate));
            this.MAPGSI_AddPolygonPoints_ = (MAPGSI_AddPolygonPoints_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_AddPolygonPoints"), typeof(MAPGSI_AddPolygonPoints_Delegate));
            this.MAPGSI_ClearPolygonPoint_ = (MAPGSI_ClearPolygonPoint_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ClearPolygonPoint"), typeof(MAPGSI_ClearPolygonPoint_Delegate));
            this.MAPGSI_AddPolygon_ = (MAPGSI_AddPolygon_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_AddPolygon"), typeof(MAPGSI_AddPolygon_Delegate));
            this.MAPGSI_GetPolygons_ = (MAPGSI_GetPolygons_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetPolygons"), typeof(MAPGSI_GetPolygons_Delegate));
            this.MAPGSI_SetPolygons_ = (MAPGSI_SetPolygons_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_SetPolygons"), typeof(MAPGSI_SetPolygons_Delegate));
            this.MAPGSI_ShowPolygonStyleDialog_ = (MAPGSI_ShowPolygonStyleDialog_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ShowPolygonStyleDialog"), typeof(MAPGSI_ShowPolygonStyleDialog_Delegate));
            this.MAPGSI_DrawSamplePolygon_ = (MAPGSI_DrawSamplePolygon_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_DrawSamplePolygon"), typeof(MAPGSI_DrawSamplePolygon_Delegate));
            // From here the bindings cover the handle-based conversion exports and the handle-free
            // helpers. Their order here does not matter, because each lookup is independent.
            this.MAPGSI_CreateItrfObject_ = (MAPGSI_CreateItrfObject_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_CreateItrfObject"), typeof(MAPGSI_CreateItrfObject_Delegate));
            this.MAPGSI_DeleteItrfObject_ = (MAPGSI_DeleteItrfObject_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_DeleteItrfObject"), typeof(MAPGSI_DeleteItrfObject_Delegate));
            this.MAPGSI_GetItrfObjectVersion_ = (MAPGSI_GetItrfObjectVersion_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetItrfObjectVersion"), typeof(MAPGSI_GetItrfObjectVersion_Delegate));
            this.MAPGSI_GetMeshDataCount_ = (MAPGSI_GetMeshDataCount_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetMeshDataCount"), typeof(MAPGSI_GetMeshDataCount_Delegate));
            this.MAPGSI_GetItrfMeshDataCount_ = (MAPGSI_GetItrfMeshDataCount_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_GetItrfMeshDataCount"), typeof(MAPGSI_GetItrfMeshDataCount_Delegate));
            this.MAPGSI_ConvertTokyoToItrf_ = (MAPGSI_ConvertTokyoToItrf_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ConvertTokyoToItrf"), typeof(MAPGSI_ConvertTokyoToItrf_Delegate));
            this.MAPGSI_ConvertItrfToTokyo_ = (MAPGSI_ConvertItrfToTokyo_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ConvertItrfToTokyo"), typeof(MAPGSI_ConvertItrfToTokyo_Delegate));
            this.MAPGSI_ConvertParamDataFile_ = (MAPGSI_ConvertParamDataFile_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ConvertParamDataFile"), typeof(MAPGSI_ConvertParamDataFile_Delegate));
            this.MAPGSI_ConvertParamDataFileV2_ = (MAPGSI_ConvertParamDataFileV2_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ConvertParamDataFileV2"), typeof(MAPGSI_ConvertParamDataFileV2_Delegate));
            this.MAPGSI_ConvertDToDms_ = (MAPGSI_ConvertDToDms_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ConvertDToDms"), typeof(MAPGSI_ConvertDToDms_Delegate));
            this.MAPGSI_ConvertDmsToD_ = (MAPGSI_ConvertDmsToD_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ConvertDmsToD"), typeof(MAPGSI_ConvertDmsToD_Delegate));
            // Last binding. Reaching the end of Load means every export in the list resolved,
            // which is the state every public method relies on.
            this.MAPGSI_ConvertDatum_ = (MAPGSI_ConvertDatum_Delegate)Marshal.GetDelegateForFunctionPointer(ActMapIxtadorLibrary.GetProcAddress(this.handle_, "MAPGSI_ConvertDatum"), typeof(MAPGSI_ConvertDatum_Delegate));
        }
        #endregion

        public int GetLibVersion()
        {
            // Every public method begins with this check. Once Dispose has freed the module,
            // invoking a stored delegate could jump into unmapped code, and the check turns that
            // case into ObjectDisposedException.
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            // Returns the export's int result unchanged. This class does not interpret or cache
            // it, so each call reaches the native side.
            return this.MAPGSI_GetVersion_();
        }

        /// <summary>
        /// The class keeps no initialization state, so nothing here enforces the order of
        /// InitializeLib, other calls and FinalizeLib. That order is left to the caller.
        /// </summary>
        public bool InitializeLib()
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_Initialize_();
        }

        /// <summary>
        /// Reaches the export only before Dispose. After Dispose it throws ObjectDisposedException
        /// like every other method, so callers that use it must call it while the instance is still
        /// live.
        /// </summary>
        public bool FinalizeLib()
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_Finalize_();
        }

        /// <summary>
        /// proxyData is passed by reference, so the export reads the caller's struct and any fields
        /// it writes are visible after return. The bool is the export's own result.
        /// </summary>
        public bool GetProxy(ref ProxyData proxyData)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetProxy_(ref proxyData);
        }

        /// <summary>
        /// Also passed by reference, to match the native signature. The struct is sent in, and any
        /// changes the export writes are still copied back into the caller's variable.
        /// </summary>
        public bool SetProxy(ref ProxyData proxyData)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetProxy_(ref proxyData);
        }

        /// <summary>
        /// Returns the native map handle as a plain IntPtr. This class keeps no record of it, so
        /// the caller owns it and must release it through ReleaseMap before disposing this
        /// instance, because ReleaseMap throws after Dispose.
        /// </summary>
        public IntPtr CreateMap(string mapId, string cachePath, int datum, IntPtr parent, uint messageId)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_CreateMap_(mapId, cachePath, datum, parent, messageId);
        }

        /// <summary>
        /// Same as CreateMap with one extra IntPtr, send, forwarded untouched between parent and
        /// messageId. The returned handle follows the same release rule.
        /// </summary>
        public IntPtr CreateMapEx(string mapId, string cachePath, int datum, IntPtr parent, IntPtr send, uint messageId)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_CreateMapEx_(mapId, cachePath, datum, parent, send, messageId);
        }

        /// <summary>
        /// Counterpart of CreateMap and CreateMapEx. The class forwards whatever IntPtr it is given
        /// and cannot tell a released handle from a live one, so callers must stop using the value
        /// after this call.
        /// </summary>
        public bool ReleaseMap(IntPtr map)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ReleaseMap_(map);
        }

        /// <summary>
        /// The returned IntPtr is neither wrapped nor tracked here, so nothing in this class
        /// releases it.
        /// </summary>
        public IntPtr GetHwnd(IntPtr map)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetHwnd_(map);
        }

        /// <summary>
        /// The value comes back through ref datum, and the bool is the export's own result. This
        /// raw int is the same kind of value SetDatum takes, while ConvertDatum uses the Datum type
        /// instead.
        /// </summary>
        public bool GetDatum(IntPtr map, ref int datum)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetDatum_(map, ref datum);
        }

        public bool SetDatum(IntPtr map, int datum)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetDatum_(map, datum);
        }

        /// <summary>
        /// Both coordinates come back through ref parameters in lon, lat order, the same order
        /// SetCenter takes. The caller's initial values are also sent in.
        /// </summary>
        public bool GetCenter(IntPtr map, ref double lon, ref double lat)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetCenter_(map, ref lon, ref lat);
        }

        public bool SetCenter(IntPtr map, double lon, double lat)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetCenter_(map, lon, lat);
        }

        /// <summary>
        /// Returns the zoom level directly as int instead of through a ref parameter and a bool, so
        /// there is no separate success flag to check.
        /// </summary>
        public int GetZoom(IntPtr map)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetZoom_(map);
        }

        public bool SetZoom(IntPtr map, int zoomLevel)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetZoom_(map, zoomLevel);
        }

        /// <summary>
        /// The style id is a raw int in both directions. The ids that GetMapStyleInfo reports are
        /// the values the export expects in SetMapStyle.
        /// </summary>
        public int GetMapStyle(IntPtr map)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetMapStyle_(map);
        }

        public bool SetMapStyle(IntPtr map, int mapStyleId)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetMapStyle_(map, mapStyleId);
        }

        /// <summary>
        /// Returns the number of style entries as int. A caller can use it as the length of the
        /// array passed to GetMapStyleInfo.
        /// </summary>
        public int GetMapStyleInfoCount(IntPtr map)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetMapStyleInfoCount_(map);
        }

        /// <summary>
        /// The caller allocates the array with at least mapStyleInfoNum elements. The [Out] on this
        /// managed method has no interop effect, because the copy direction is set by the
        /// delegate's own [Out].
        /// </summary>
        public bool GetMapStyleInfo(IntPtr map, [Out]MapStyleInfo[] mapStyleInfo, int mapStyleInfoNum)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetMapStyleInfo_(map, mapStyleInfo, mapStyleInfoNum);
        }

        public int GetOperationMode(IntPtr map)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetOperationMode_(map);
        }

        /// <summary>
        /// Operation mode is a raw int in both directions. No range check is made here, so any
        /// value reaches the export unchanged.
        /// </summary>
        public bool SetOperationMode(IntPtr map, int operationMode)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetOperationMode_(map, operationMode);
        }

        /// <summary>
        /// The three get and set flag pairs share one shape. Each getter returns its flag through a
        /// ref bool and reports success through its bool return, and each setter passes the flag by
        /// value. Every bool crosses as a 4-byte BOOL.
        /// </summary>
        public bool GetDrawCenterMark(IntPtr map, ref bool drawCenterMark)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetDrawCenterMark_(map, ref drawCenterMark);
        }

        public bool SetDrawCenterMark(IntPtr map, bool drawCenterMark)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetDrawCenterMark_(map, drawCenterMark);
        }

        public bool GetDrawScale(IntPtr map, ref bool drawScale)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetDrawScale_(map, ref drawScale);
        }

        public bool SetDrawScale(IntPtr map, bool drawScale)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetDrawScale_(map, drawScale);
        }

        public bool GetSmartLabel(IntPtr map, ref bool smartLabel)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetSmartLabel_(map, ref smartLabel);
        }

        public bool SetSmartLabel(IntPtr map, bool smartLabel)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetSmartLabel_(map, smartLabel);
        }

        /// <summary>
        /// Takes only the map handle. This class stores none of the settings made through the
        /// setters above, so whatever the drawing uses comes from the native map state.
        /// </summary>
        public bool DrawMap(IntPtr map)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_DrawMap_(map);
        }

        /// <summary>
        /// The corners are forwarded by value in left-top, right-bottom order. Swapped corners are
        /// not detected or corrected here.
        /// </summary>
        public bool FitBounds(IntPtr map, IxtadorPoint ptLeftTop, IxtadorPoint ptRightBottom)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_FitBounds_(map, ptLeftTop, ptRightBottom);
        }

        /// <summary>
        /// Takes the same arguments as FitBounds and differs only in which export it calls.
        /// </summary>
        public bool FitBoundsZoomOutOnly(IntPtr map, IxtadorPoint ptLeftTop, IxtadorPoint ptRightBottom)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_FitBoundsZoomOutOnly_(map, ptLeftTop, ptRightBottom);
        }

        /// <summary>
        /// The ScrollDirection value is forwarded with no translation or validation.
        /// </summary>
        public bool PageScroll(IntPtr map, ScrollDirection scrollDirection)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_PageScroll_(map, scrollDirection);
        }

        /// <summary>
        /// title is copied to a native string for the duration of the call only, so the export
        /// cannot keep a pointer to it after returning.
        /// </summary>
        public bool Print(IntPtr map, string title)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_Print_(map, title);
        }

        /// <summary>
        /// hDC belongs to the caller and is not released here. rect is passed by reference, so any
        /// adjustment the export makes comes back.
        /// </summary>
        public bool PrintDC(IntPtr map, IntPtr hDC, ref RECT rect)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_PrintDC_(map, hDC, ref rect);
        }

        public bool ClearCache(IntPtr map)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ClearCache_(map);
        }

        /// <summary>
        /// path goes to the export as given, with no existence check or normalization in managed
        /// code. This also holds for SaveWorkspace.
        /// </summary>
        public bool LoadWorkspace(IntPtr map, string path)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_LoadWorkspace_(map, path);
        }

        public bool SaveWorkspace(IntPtr map, string path)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SaveWorkspace_(map, path);
        }

        /// <summary>
        /// x and y are read in the way the screen flag selects, and the results come back through
        /// the ref lon and lat. This reports success as bool, unlike the handle-based conversions,
        /// which return ConvertResult.
        /// </summary>
        public bool ConvertToLonLat(IntPtr map, int x, int y, bool screen, ref double lon, ref double lat)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ConvertToLonLat_(map, x, y, screen, ref lon, ref lat);
        }

        /// <summary>
        /// The id found is written into the caller's StringBuilder. Create the builder with a
        /// capacity of at least size: for example, new StringBuilder(256) with size 256.
        /// </summary>
        public bool HitTest(IntPtr map, int x, int y, bool screen, StringBuilder id, int size)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_HitTest_(map, x, y, screen, id, size);
        }

        /// <summary>
        /// Sends all six layer settings in one call. SetLayerZOrder, SetLayerVisible,
        /// SetLayerSelectable and SetLayerShowLabel change them one at a time afterwards, keyed by
        /// the same layerId.
        /// </summary>
        public bool AddLayer(IntPtr map, string layerId, string name, int zOrder, bool visible, bool selectable, bool showLabel)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_AddLayer_(map, layerId, name, zOrder, visible, selectable, showLabel);
        }

        /// <summary>
        /// Takes only the layer id, so what happens to that layer's objects is decided by the
        /// export. ClearObject is the separate call keyed the same way.
        /// </summary>
        public bool RemoveLayer(IntPtr map, string layerId)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_RemoveLayer_(map, layerId);
        }

        /// <summary>
        /// Returns the layer count as int. A caller can use it as the length of the array passed to
        /// GetLayerInfo.
        /// </summary>
        public int GetLayerCount(IntPtr map)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetLayerCount_(map);
        }

        /// <summary>
        /// layerInfo must have room for size elements. Unlike GetMapStyleInfo this returns int, the
        /// export's own value, and the [Out] on this managed method has no interop effect.
        /// </summary>
        public int GetLayerInfo(IntPtr map, [Out]LayerInfo[] layerInfo, int size)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetLayerInfo_(map, layerInfo, size);
        }

        public bool SetLayerZOrder(IntPtr map, string layerId, int zOrder)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetLayerZOrder_(map, layerId, zOrder);
        }

        public bool SetLayerVisible(IntPtr map, string layerId, bool visible)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetLayerVisible_(map, layerId, visible);
        }

        public bool SetLayerSelectable(IntPtr map, string layerId, bool selectable)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetLayerSelectable_(map, layerId, selectable);
        }

        public bool SetLayerShowLabel(IntPtr map, string layerId, bool showLabel)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetLayerShowLabel_(map, layerId, showLabel);
        }

        public bool ClearObject(IntPtr map, string layerId)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ClearObject_(map, layerId);
        }

        /// <summary>
        /// The call is synchronous: the calling thread waits until the export returns, and hWnd is
        /// forwarded unchanged.
        /// </summary>
        public bool ShowLayerDialog(IntPtr map, IntPtr hWnd)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ShowLayerDialog_(map, hWnd);
        }

        /// <summary>
        /// Builds an unmanaged array of num ANSI string pointers for the three object-id calls. One
        /// CoTaskMem block of num * IntPtr.Size bytes holds the pointers, and each string gets its
        /// own CoTaskMem copy. For example, num 3 in a 64-bit process gives a 24-byte block with
        /// pointers at offsets 0, 8 and 16. Only the first num entries are read, so num must not
        /// exceed stringArray.Length.
        /// </summary>
        private static IntPtr ConvertStringArrayToIntPtr(string[] stringArray, int num)
        {
            IntPtr intPtr = Marshal.AllocCoTaskMem(num * IntPtr.Size);
            for (var i = 0; i < num; i++)
            {
                // StringToCoTaskMemAnsi converts with the system ANSI code page, so each id goes
                // over as a narrow, null-terminated string in its own allocation.
                var p = Marshal.StringToCoTaskMemAnsi(stringArray[i]);
                // Writes pointer i at byte offset i * IntPtr.Size, so the layout adapts to 32-bit
                // and 64-bit processes: offsets 0, 4 and 8 for three entries in a 32-bit process.
                Marshal.WriteIntPtr(intPtr, i * IntPtr.Size, p);
            }
            return intPtr;
        }

        /// <summary>
        /// Undoes ConvertStringArrayToIntPtr. It reads each string pointer back and frees it first,
        /// then frees the block, because freeing the block first would lose those pointers. num
        /// must equal the count used to build the block.
        /// </summary>
        private static void ReleaseStringArrayIntPtr(IntPtr ptr, int num)
        {
            for (int i = 0; i < num; i++)
            {
                Marshal.FreeCoTaskMem(Marshal.ReadIntPtr(ptr, i * IntPtr.Size));
            }
            Marshal.FreeCoTaskMem(ptr);
        }

        /// <summary>
        /// The ids live in unmanaged memory only for the duration of the export call, since finally
        /// frees them right after. The export therefore must not keep the pointers past its return.
        /// </summary>
        public bool RemoveObjects(IntPtr map, string[] ids, int num)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            var ptr = ConvertStringArrayToIntPtr(ids, num);

            try
            {
                return this.MAPGSI_RemoveObjects_(map, ptr, num);
            }
            finally
            {
                // Runs whether the export returns or throws, so each successful conversion is
                // matched by exactly one release with the same num.
                ReleaseStringArrayIntPtr(ptr, num);
            }
        }

        /// <summary>
        /// Uses the same allocate, call and free sequence as RemoveObjects, with the same rule that
        /// num must not exceed ids.Length.
        /// </summary>
        public bool SelectObjects(IntPtr map, string[] ids, int num)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            var ptr = ConvertStringArrayToIntPtr(ids, num);

            try
            {
                return this.MAPGSI_SelectObjects_(map, ptr, num);
            }
            finally
            {
                ReleaseStringArrayIntPtr(ptr, num);
            }
        }

        /// <summary>
        /// Uses the same marshaling as SelectObjects. The id block is rebuilt for each call, so
        /// there is no sharing between select and deselect.
        /// </summary>
        public bool DeselectObjects(IntPtr map, string[] ids, int num)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            var ptr = ConvertStringArrayToIntPtr(ids, num);

            try
            {
                return this.MAPGSI_DeselectObjects_(map, ptr, num);
            }
            finally
            {
                ReleaseStringArrayIntPtr(ptr, num);
            }
        }

        /// <summary>
        /// The delegate's [In, Out] sends the array's current contents and copies the elements back
        /// after the call. num gives the capacity, and the int return is the export's count. On
        /// this managed method the attributes change nothing.
        /// </summary>
        public int FindSelectedMarkers(IntPtr map, [In, Out] IxtadorMarker[] markers, int num)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_FindSelectedMarkers_(map, markers, num);
        }

        /// <summary>
        /// Same pattern as FindSelectedMarkers, for polylines. The array length and num must agree,
        /// because only num is passed.
        /// </summary>
        public int FindSelectedPolylines(IntPtr map, [In, Out] IxtadorPolyline[] polylines, int num )
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_FindSelectedPolylines_(map, polylines, num);
        }

        public int FindSelectedPolygons(IntPtr map, [In, Out] IxtadorPolygon[] polygons, int num)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_FindSelectedPolygons_(map, polygons, num);
        }

        /// <summary>
        /// overwrite is a plain flag that crosses as a 4-byte BOOL, and the path is not checked
        /// here. ExportObjects uses the same shape with selectedOnly.
        /// </summary>
        public bool ImportObjects(IntPtr map, string layerId, string path, bool overwrite)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ImportObjects_(map, layerId, path, overwrite);
        }

        public bool ExportObjects(IntPtr map, string layerId, string path, bool selectedOnly)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ExportObjects_(map, layerId, path, selectedOnly);
        }

        /// <summary>
        /// marker is passed by reference, so the export gets a pointer to the caller's struct and
        /// any fields it writes come back.
        /// </summary>
        public bool AddMarker(IntPtr map, string layerId, ref IxtadorMarker marker)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_AddMarker_(map, layerId, ref marker);
        }

        /// <summary>
        /// markerId and layerId are forwarded as given. markers must hold num elements, and the int
        /// return is the export's count of results.
        /// </summary>
        public int GetMarkers(IntPtr map, string markerId, string layerId, [Out]IxtadorMarker[] markers, int num)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetMarkers_(map, markerId, layerId, markers, num);
        }

        /// <summary>
        /// There is no [Out] here, so the array is sent as input and the bool is the export's
        /// result. This mirrors GetMarkers in the other direction.
        /// </summary>
        public bool SetMarkers(IntPtr map, IxtadorMarker[] markers, int num)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetMarkers_(map, markers, num);
        }

        /// <summary>
        /// iconStyle is passed by reference, so the caller's struct is sent in and any changes the
        /// export writes come back. The call blocks until the export returns.
        /// </summary>
        public bool ShowIconStyleDialog(IntPtr map, IntPtr hWnd, ref IconStyle iconStyle)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ShowIconStyleDialog_(map, hWnd, ref iconStyle);
        }

        public bool ShowLabelStyleDialog(IntPtr map, IntPtr hWnd, ref LabelStyle labelStyle)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ShowLabelStyleDialog_(map, hWnd, ref labelStyle);
        }

        /// <summary>
        /// bitmap comes back through the ref IntPtr. This class does not release whatever value it
        /// receives there, so the caller owns it.
        /// </summary>
        public bool CreateIconBitmap(IntPtr map, IntPtr hWnd, ref IconStyle iconStyle, ref IntPtr bitmap)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_CreateIconBitmap_(map, hWnd, ref iconStyle, ref bitmap);
        }

        /// <summary>
        /// rect is filled through the ref. screen is forwarded so the export can choose the
        /// coordinate basis, in the same way as ConvertToLonLat and HitTest.
        /// </summary>
        public bool GetIconRect(IntPtr map, string markerId, bool screen, ref RECT rect)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetIconRect_(map, markerId, screen, ref rect);
        }

        public bool GetLabelRect(IntPtr map, string markerId, bool screen, ref RECT rect)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetLabelRect_(map, markerId, screen, ref rect);
        }

        /// <summary>
        /// The offsets come back through the ref doubles, and x and y are forwarded with no
        /// conversion in managed code.
        /// </summary>
        public bool CalcLabelOffset(IntPtr map, string markerId, int x, int y, ref double offsetX, ref double offsetY)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_CalcLabelOffset_(map, markerId, x, y, ref offsetX, ref offsetY);
        }

        /// <summary>
        /// The DrawSample methods take a device context instead of a map handle. They need only an
        /// hDC, a rectangle and style structs passed by reference, so no map has to exist.
        /// </summary>
        public bool DrawSampleIcon(IntPtr hDC, ref RECT rect, ref IconStyle iconStyle)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_DrawSampleIcon_(hDC, ref rect, ref iconStyle);
        }

        /// <summary>
        /// text is copied to a native string for the call only. The style and rectangle are passed
        /// by reference like the other samples.
        /// </summary>
        public bool DrawSampleLabel(IntPtr hDC, ref RECT rect, ref LabelStyle labelStyle, string text)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_DrawSampleLabel_(hDC, ref rect, ref labelStyle, text);
        }

        /// <summary>
        /// Works on the caller's polyline struct alone. Fields the export changes, such as its
        /// point data, come back through the ref, so keep using the same variable across calls.
        /// </summary>
        public bool AddPolylinePoint(ref IxtadorPolyline polyline, double lon, double lat)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_AddPolylinePoint_(ref polyline, lon, lat);
        }

        /// <summary>
        /// The array goes over as a pointer to its first element. size is forwarded unchanged and
        /// not checked against lonLatArray.Length here.
        /// </summary>
        public bool AddPolylinePoints(ref IxtadorPolyline polyline, double[] lonLatArray, int size)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_AddPolylinePoints_(ref polyline, lonLatArray, size);
        }

        public bool ClearPolylinePoint(ref IxtadorPolyline polyline)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ClearPolylinePoint_(ref polyline);
        }

        /// <summary>
        /// Adds a polyline built with the point methods above to a layer. The struct is passed by
        /// reference, so the export sees the point data those calls left in it.
        /// </summary>
        public bool AddPolyline(IntPtr map, string layerId, ref IxtadorPolyline polyline)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_AddPolyline_(map, layerId, ref polyline);
        }

        /// <summary>
        /// Same shape as GetMarkers, with polylineId in place of markerId and the same capacity and
        /// count rules.
        /// </summary>
        public int GetPolylines(IntPtr map, string polylineId, string layerId, [Out]IxtadorPolyline[] polylines, int num)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetPolylines_(map, polylineId, layerId, polylines, num);
        }

        public bool SetPolylines(IntPtr map, IxtadorPolyline[] polylines, int num)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetPolylines_(map, polylines, num);
        }

        public bool ShowPolylineStyleDialog(IntPtr map, IntPtr hWnd, ref LineStyle lineStyle)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ShowPolylineStyleDialog_(map, hWnd, ref lineStyle);
        }

        public bool DrawSamplePolyline(IntPtr hDC, ref RECT rect, ref LineStyle lineStyle)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_DrawSamplePolyline_(hDC, ref rect, ref lineStyle);
        }

        /// <summary>
        /// The polygon methods mirror the polyline ones, with IxtadorPolygon in place of
        /// IxtadorPolyline and an extra FillStyle in the dialog and sample calls.
        /// </summary>
        public bool AddPolygonPoint(ref IxtadorPolygon polygon, double lon, double lat)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_AddPolygonPoint_(ref polygon, lon, lat);
        }

        public bool AddPolygonPoints(ref IxtadorPolygon polygon, double[] lonLatArray, int size)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_AddPolygonPoints_(ref polygon, lonLatArray, size);
        }

        public bool ClearPolygonPoint(ref IxtadorPolygon polygon)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ClearPolygonPoint_(ref polygon);
        }

        public bool AddPolygon(IntPtr map, string layerId, ref IxtadorPolygon polygon)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_AddPolygon_(map, layerId, ref polygon);
        }

        public int GetPolygons(IntPtr map, string polygonId, string layerId, [Out]IxtadorPolygon[] polygons, int num)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetPolygons_(map, polygonId, layerId, polygons, num);
        }

        public bool SetPolygons(IntPtr map, IxtadorPolygon[] polygons, int num)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_SetPolygons_(map, polygons, num);
        }

        public bool ShowPolygonStyleDialog(IntPtr map, IntPtr hWnd, ref LineStyle lineStyle, ref FillStyle fillStyle)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ShowPolygonStyleDialog_(map, hWnd, ref lineStyle, ref fillStyle);
        }

        public bool DrawSamplePolygon(IntPtr hDC, ref RECT rect, ref LineStyle lineStyle, ref FillStyle fillStyle)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_DrawSamplePolygon_(hDC, ref rect, ref lineStyle, ref fillStyle);
        }

        /// <summary>
        /// Returns an opaque handle that does not depend on any map. The caller owns it and must
        /// hand it to DeleteItrfObject before this instance is disposed, because DeleteItrfObject
        /// throws afterwards.
        /// </summary>
        public IntPtr CreateItrfObject()
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_CreateItrfObject_();
        }

        /// <summary>
        /// Counterpart of CreateItrfObject. The class cannot tell a deleted handle from a live one,
        /// so the value must not be reused after this call.
        /// </summary>
        public bool DeleteItrfObject(IntPtr itrfObjectHandle)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_DeleteItrfObject_(itrfObjectHandle);
        }

        public int GetItrfObjectVersion(IntPtr itrfObjectHandle)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetItrfObjectVersion_(itrfObjectHandle);
        }

        /// <summary>
        /// Both count methods return the export's int directly, with no success flag. Each needs
        /// the handle from CreateItrfObject.
        /// </summary>
        public int GetMeshDataCount(IntPtr itrfObjectHandle)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetMeshDataCount_(itrfObjectHandle);
        }

        public int GetItrfMeshDataCount(IntPtr itrfObjectHandle)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_GetItrfMeshDataCount_(itrfObjectHandle);
        }

        /// <summary>
        /// The out parameters are always assigned from the C# point of view, so the compiler
        /// accepts reading them. Check the ConvertResult before relying on the numbers.
        /// </summary>
        public ConvertResult ConvertTokyoToItrf(IntPtr itrfObjectHandle, double lon, double lat, out double resultLon, out double resultLat)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ConvertTokyoToItrf_(itrfObjectHandle, lon, lat, out resultLon, out resultLat);
        }

        /// <summary>
        /// The reverse of ConvertTokyoToItrf, with the same handle and the same out-result shape.
        /// </summary>
        public ConvertResult ConvertItrfToTokyo(IntPtr itrfObjectHandle, double lon, double lat, out double resultLon, out double resultLat)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ConvertItrfToTokyo_(itrfObjectHandle, lon, lat, out resultLon, out resultLat);
        }

        /// <summary>
        /// Needs no handle. Both paths and the raw int version are forwarded unchanged, and the
        /// bool is the export's result.
        /// </summary>
        public bool ConvertParamDataFile(string sourceFilePath, string destinationFilePath, int version)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ConvertParamDataFile_(sourceFilePath, destinationFilePath, version);
        }

        /// <summary>
        /// The same as ConvertParamDataFile but with two source paths, forwarded in the order
        /// given.
        /// </summary>
        public bool ConvertParamDataFileV2(string sourceJgd2000FilePath, string sourceJgd2011FilePath, string destinationFilePath, int version)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ConvertParamDataFileV2_(sourceJgd2000FilePath, sourceJgd2011FilePath, destinationFilePath, version);
        }

        /// <summary>
        /// Takes one double and returns one double from the export. There is no success flag, so a
        /// failed conversion cannot be told apart here.
        /// </summary>
        public double ConvertDToDms(double degree)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ConvertDToDms_(degree);
        }

        public double ConvertDmsToD(double degree)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ConvertDmsToD_(degree);
        }

        /// <summary>
        /// Takes the source and destination datums as arguments, in source, lon, lat, destination
        /// order, and returns through the out pair plus ConvertResult.
        /// </summary>
        public ConvertResult ConvertDatum(IntPtr itrfObjectHandle, Datum srcDatum, double lon, double lat, Datum destDatum, out double resultLon, out double resultLat)
        {
            if (this.disposed_) throw new ObjectDisposedException(ObjectName);

            return this.MAPGSI_ConvertDatum_(itrfObjectHandle, srcDatum, lon, lat, destDatum, out resultLon, out resultLat);
        }

        #region デストラクター
        /// <summary>
        /// Dispose(true) releases the module, and then SuppressFinalize stops the finalizer from
        /// running Dispose(false) later for this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only when Dispose was never called, including after a constructor that threw.
        /// handle_ may then still be null, which is why Dispose(bool) uses the null-conditional
        /// call.
        /// </summary>
        ~ActMapIxtadorLibrary()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// disposed_ makes repeated calls return at once, so the handle is disposed at most once
        /// from here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed_)
                return;

            // Only managed state is touched when disposing is true, because during finalization
            // other managed objects may already have been finalized.
            if (disposing)
            {
                this.Path = null;
            }

            // Runs on both paths. Disposing the SafeHandle calls FreeLibrary through
            // ReleaseHandle, and after that the stored delegates must not be invoked.
            this.handle_?.Dispose();

            // Set last, so the flag turns true only after the handle has been disposed.
            this.disposed_ = true;
        }

        /// <summary>
        /// False from construction. Only Dispose(bool) sets it and nothing resets it, so a disposed
        /// instance cannot load the library again and a new one must be constructed.
        /// </summary>
        private bool disposed_;
        #endregion
    }
}

#pragma warning restore 1591
