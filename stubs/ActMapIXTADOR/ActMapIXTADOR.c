/* ActMapIXTADOR.dll STAND-IN, not the real map library: it exports every MAPGSI_* entry point that
   ACT/ActMapIxtador/ActMapIxtadorLibrary.cs binds, keeps maps, layers and objects in memory, shows a blank
   child window, and converts datums by the three-parameter method. Build with build.sh (x64 mingw-w64). */
#include <windows.h>
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <wchar.h>

#define API __declspec(dllexport)
#define ID 64
#define D2R (3.14159265358979323846 / 180.0)
extern IMAGE_DOS_HEADER __ImageBase;

/* structs of ActMapIxtador.cs (Pack = 8, CharSet.Unicode, Boolean = BOOL) */
#pragma pack(push, 8)
typedef struct { int type, size; UINT foreColor, backColor; BOOL halo, shade; int shape; WCHAR fontName[32]; short character; WCHAR fileName[260]; } IconStyle;
typedef struct { int type, size; UINT foreColor, backColor; BOOL bold, italic, halo, shade; WCHAR fontName[32]; int position; double offsetX, offsetY; } LabelStyle;
typedef struct { int type, width; UINT color; } LineStyle;
typedef struct { int type; UINT foreColor, backColor; BOOL useBackColor; } FillStyle;
typedef struct { int mask; WCHAR id[ID]; double lon, lat; IconStyle iconStyle; WCHAR text[256]; LabelStyle labelStyle; } IxtadorMarker;
typedef struct IxtadorPoint { struct IxtadorPoint *next; double lon, lat; } IxtadorPoint;
typedef struct { int mask; WCHAR id[ID]; IxtadorPoint *points; int size; LineStyle lineStyle; } IxtadorPolyline;
typedef struct { int mask; WCHAR id[ID]; IxtadorPoint *points; int size; LineStyle lineStyle; FillStyle fillStyle; } IxtadorPolygon;
typedef struct { int providerId, id; WCHAR name[256]; int minZoom, maxZoom; BOOL printable; } MapStyleInfo;
typedef struct { WCHAR id[ID], name[ID]; } LayerInfo;
typedef struct { WCHAR hostName[256], userName[256], password[256]; } ProxyData;
#pragma pack(pop)

/* state: kind 0 marker, 1 polyline, 2 polygon */
typedef struct { BOOL sel; union { struct { int mask; WCHAR id[ID]; } h; IxtadorMarker mk; IxtadorPolyline pl; IxtadorPolygon pg; } u; } Obj;
typedef struct { WCHAR id[ID], name[ID]; int z; BOOL vis, selb, lab; Obj *o[3]; int n[3]; } Layer;
typedef struct { HWND hwnd, notify; UINT msg; double lon, lat; int zoom, datum, style, mode; BOOL mark, scale, smart; Layer *ly; int nly; } Map;
static const size_t ESZ[3] = { sizeof(IxtadorMarker), sizeof(IxtadorPolyline), sizeof(IxtadorPolygon) };
static ProxyData proxy;

static void wid(WCHAR *d, const char *s) { if (!MultiByteToWideChar(CP_ACP, 0, s ? s : "", -1, d, ID)) d[ID - 1] = 0; }
static Layer *lay(Map *m, const char *id) { WCHAR w[ID]; int i; if (!m) return NULL; wid(w, id); for (i = 0; i < m->nly; i++) if (!wcscmp(m->ly[i].id, w)) return &m->ly[i]; return NULL; }
static IxtadorPoint **pts(int k, void *o, int **n) {
    if (k == 1) { *n = &((IxtadorPolyline *)o)->size; return &((IxtadorPolyline *)o)->points; }
    *n = &((IxtadorPolygon *)o)->size; return &((IxtadorPolygon *)o)->points;
}
static void link(IxtadorPoint *p, int n) { int i; for (i = 0; i < n; i++) p[i].next = i + 1 < n ? &p[i + 1] : NULL; }
static void dup(IxtadorPoint **pp, int *n) {
    IxtadorPoint *p = *n > 0 ? malloc((size_t)*n * sizeof *p) : NULL, *q = *pp; int i;
    for (i = 0; p && q && i < *n; q = q->next, i++) p[i].lon = q->lon, p[i].lat = q->lat;
    *n = p ? i : 0; link(p, *n); *pp = p;
}
static BOOL addll(IxtadorPoint **pp, int *n, const double *ll, int k) {
    IxtadorPoint *p; int i;
    if (k < 0 || (k && !ll)) return FALSE;
    if (!k) return TRUE;
    if (!(p = realloc(*pp, (size_t)(*n + k) * sizeof *p))) return FALSE;
    for (i = 0; i < k; i++) p[*n + i].lon = ll[2 * i], p[*n + i].lat = ll[2 * i + 1];
    *pp = p; *n += k; link(p, *n); return TRUE;
}
static void freeobjs(Layer *l) { int k, j, *n; for (k = 0; k < 3; k++) { for (j = 0; k && j < l->n[k]; j++) free(*pts(k, &l->o[k][j].u, &n)); free(l->o[k]); l->o[k] = NULL; l->n[k] = 0; } }
static void sortz(Map *m) { int i, j; Layer t; for (i = 1; i < m->nly; i++) for (j = i; j > 0 && m->ly[j - 1].z > m->ly[j].z; j--) t = m->ly[j], m->ly[j] = m->ly[j - 1], m->ly[j - 1] = t; }
static double ppd(int zoom) { return ldexp(256.0 / 360.0, zoom); }
static void wh(Map *m, int *w, int *h) { RECT r = { 0, 0, 0, 0 }; GetClientRect(m->hwnd, &r); *w = r.right; *h = r.bottom; }
static void topx(Map *m, double lon, double lat, POINT *p) { int w, h; wh(m, &w, &h); p->x = (LONG)(w / 2.0 + (lon - m->lon) * ppd(m->zoom)); p->y = (LONG)(h / 2.0 - (lat - m->lat) * ppd(m->zoom)); }
static IxtadorMarker *marker(Map *m, const char *id) { WCHAR w[ID]; int i, j; if (!m) return NULL; wid(w, id); for (i = 0; i < m->nly; i++) for (j = 0; j < m->ly[i].n[0]; j++) if (!wcscmp(m->ly[i].o[0][j].u.h.id, w)) return &m->ly[i].o[0][j].u.mk; return NULL; }

/* library, proxy */
API int WINAPI MAPGSI_GetVersion(void) { return 1; }
API BOOL WINAPI MAPGSI_Initialize(void) { return TRUE; }
API BOOL WINAPI MAPGSI_Finalize(void) { return TRUE; }
API BOOL WINAPI MAPGSI_GetProxy(ProxyData *p) { if (!p) return FALSE; *p = proxy; return TRUE; }
API BOOL WINAPI MAPGSI_SetProxy(ProxyData *p) { if (!p) return FALSE; proxy = *p; return TRUE; }

/* map window: blank, a left click posts (msg, 1 = click, MAKELPARAM(x, y)) to the parent */
static LRESULT CALLBACK wndproc(HWND hw, UINT msg, WPARAM wp, LPARAM lp) {
    Map *m = (Map *)GetWindowLongPtrW(hw, GWLP_USERDATA);
    if (msg == WM_LBUTTONUP && m) PostMessageW(m->notify, m->msg, 1, lp);
    return DefWindowProcW(hw, msg, wp, lp);
}
API Map *WINAPI MAPGSI_CreateMapEx(const char *mapId, const char *cachePath, int datum, HWND parent, HWND send, UINT messageId) {
    static ATOM cls; Map *m;
    if (!cls) { WNDCLASSW wc = { 0 }; wc.lpfnWndProc = wndproc; wc.hInstance = (HINSTANCE)&__ImageBase; wc.hCursor = LoadCursor(NULL, IDC_ARROW);
        wc.hbrBackground = (HBRUSH)GetStockObject(WHITE_BRUSH); wc.lpszClassName = L"ActMapIXTADORStandIn"; cls = RegisterClassW(&wc); }
    if (!(m = calloc(1, sizeof *m))) return NULL;
    m->notify = send ? send : parent; m->msg = messageId; m->datum = datum; m->lon = 139.767125; m->lat = 35.681236; m->zoom = 10;
    m->hwnd = CreateWindowExW(0, L"ActMapIXTADORStandIn", L"", WS_CHILD | WS_VISIBLE | WS_CLIPSIBLINGS, 0, 0, 0, 0, parent, NULL, (HINSTANCE)&__ImageBase, NULL);
    if (!m->hwnd) { free(m); return NULL; }
    SetWindowLongPtrW(m->hwnd, GWLP_USERDATA, (LONG_PTR)m);
    return m;
}
API Map *WINAPI MAPGSI_CreateMap(const char *mapId, const char *cachePath, int datum, HWND parent, UINT messageId) { return MAPGSI_CreateMapEx(mapId, cachePath, datum, parent, NULL, messageId); }
API BOOL WINAPI MAPGSI_ReleaseMap(Map *m) { int i; if (!m) return FALSE; DestroyWindow(m->hwnd); for (i = 0; i < m->nly; i++) freeobjs(&m->ly[i]); free(m->ly); free(m); return TRUE; }
API HWND WINAPI MAPGSI_GetHwnd(Map *m) { return m ? m->hwnd : NULL; }
API BOOL WINAPI MAPGSI_DrawMap(Map *m) { return m && InvalidateRect(m->hwnd, NULL, TRUE); }
API BOOL WINAPI MAPGSI_ClearCache(Map *m) { return m != NULL; }
API BOOL WINAPI MAPGSI_Print(Map *m, const char *title) { return m != NULL; }
API BOOL WINAPI MAPGSI_PrintDC(Map *m, HDC dc, RECT *r) { return m != NULL; }
API BOOL WINAPI MAPGSI_LoadWorkspace(Map *m, const char *path) { return FALSE; }
API BOOL WINAPI MAPGSI_SaveWorkspace(Map *m, const char *path) { return FALSE; }

/* view state; PageScroll directions 0 up, 1 down, 2 left, 3 right (ScrollDirection) */
API BOOL WINAPI MAPGSI_GetDatum(Map *m, int *d) { if (!m || !d) return FALSE; *d = m->datum; return TRUE; }
API BOOL WINAPI MAPGSI_SetDatum(Map *m, int d) { if (!m) return FALSE; m->datum = d; return TRUE; }
API BOOL WINAPI MAPGSI_GetCenter(Map *m, double *lon, double *lat) { if (!m || !lon || !lat) return FALSE; *lon = m->lon; *lat = m->lat; return TRUE; }
API BOOL WINAPI MAPGSI_SetCenter(Map *m, double lon, double lat) { if (!m || fabs(lon) > 180 || fabs(lat) > 80) return FALSE; m->lon = lon; m->lat = lat; return TRUE; }
API int WINAPI MAPGSI_GetZoom(Map *m) { return m ? m->zoom : -1; }
API BOOL WINAPI MAPGSI_SetZoom(Map *m, int z) { if (!m || z < 0 || z > 18) return FALSE; m->zoom = z; return TRUE; }
API int WINAPI MAPGSI_GetMapStyle(Map *m) { return m ? m->style : -1; }
API BOOL WINAPI MAPGSI_SetMapStyle(Map *m, int s) { if (!m) return FALSE; m->style = s; return TRUE; }
API int WINAPI MAPGSI_GetMapStyleInfoCount(Map *m) { return m ? 1 : 0; }
API BOOL WINAPI MAPGSI_GetMapStyleInfo(Map *m, MapStyleInfo *s, int num) {
    if (!m || !s || num < 1) return FALSE;
    memset(s, 0, sizeof *s); wcscpy(s->name, L"標準地図"); s->maxZoom = 18; s->printable = TRUE; return TRUE;
}
API int WINAPI MAPGSI_GetOperationMode(Map *m) { return m ? m->mode : -1; }
API BOOL WINAPI MAPGSI_SetOperationMode(Map *m, int mode) { if (!m) return FALSE; m->mode = mode; return TRUE; }
#define FLAG(N, F) \
    API BOOL WINAPI MAPGSI_Get##N(Map *m, BOOL *v) { if (!m || !v) return FALSE; *v = m->F; return TRUE; } \
    API BOOL WINAPI MAPGSI_Set##N(Map *m, BOOL v) { if (!m) return FALSE; m->F = v; return TRUE; }
FLAG(DrawCenterMark, mark)
FLAG(DrawScale, scale)
FLAG(SmartLabel, smart)
static BOOL fit(Map *m, IxtadorPoint lt, IxtadorPoint rb, BOOL outOnly) {
    int w, h, z = 18;
    if (!m || lt.lon > rb.lon || rb.lat > lt.lat) return FALSE;
    wh(m, &w, &h); if (w <= 0 || h <= 0) w = h = 256;
    while (z > 0 && ((rb.lon - lt.lon) * ppd(z) > w || (lt.lat - rb.lat) * ppd(z) > h)) z--;
    m->lon = (lt.lon + rb.lon) / 2; m->lat = (lt.lat + rb.lat) / 2; m->zoom = outOnly && m->zoom < z ? m->zoom : z; return TRUE;
}
API BOOL WINAPI MAPGSI_FitBounds(Map *m, IxtadorPoint lt, IxtadorPoint rb) { return fit(m, lt, rb, FALSE); }
API BOOL WINAPI MAPGSI_FitBoundsZoomOutOnly(Map *m, IxtadorPoint lt, IxtadorPoint rb) { return fit(m, lt, rb, TRUE); }
API BOOL WINAPI MAPGSI_PageScroll(Map *m, int dir) {
    static const int dx[] = { 0, 0, -1, 1 }, dy[] = { 1, -1, 0, 0 }; int w, h;
    if (!m || dir < 0 || dir > 3) return FALSE;
    wh(m, &w, &h); m->lon += dx[dir] * w / ppd(m->zoom); m->lat += dy[dir] * h / ppd(m->zoom); return TRUE;
}
API BOOL WINAPI MAPGSI_ConvertToLonLat(Map *m, int x, int y, BOOL screen, double *lon, double *lat) {
    POINT p = { x, y }; int w, h;
    if (!m || !lon || !lat || (screen && !ScreenToClient(m->hwnd, &p))) return FALSE;
    wh(m, &w, &h); *lon = m->lon + (p.x - w / 2.0) / ppd(m->zoom); *lat = m->lat - (p.y - h / 2.0) / ppd(m->zoom); return TRUE;
}
API BOOL WINAPI MAPGSI_HitTest(Map *m, int x, int y, BOOL screen, char *id, int size) {
    POINT p = { x, y }, q; int i, j;
    if (id && size > 0) id[0] = 0;
    if (!m || (screen && !ScreenToClient(m->hwnd, &p))) return FALSE;
    for (i = m->nly - 1; i >= 0; i--) for (j = m->ly[i].n[0] - 1; m->ly[i].vis && m->ly[i].selb && j >= 0; j--) {
        topx(m, m->ly[i].o[0][j].u.mk.lon, m->ly[i].o[0][j].u.mk.lat, &q);
        if (abs(q.x - p.x) <= 8 && abs(q.y - p.y) <= 8) { if (id && size > 0) WideCharToMultiByte(CP_ACP, 0, m->ly[i].o[0][j].u.h.id, -1, id, size, NULL, NULL), id[size - 1] = 0; return TRUE; }
    }
    return FALSE;
}

/* layers */
API BOOL WINAPI MAPGSI_AddLayer(Map *m, const char *id, const char *name, int z, BOOL vis, BOOL selb, BOOL lab) {
    Layer *a, *l;
    if (!m || lay(m, id) || !(a = realloc(m->ly, (size_t)(m->nly + 1) * sizeof *a))) return FALSE;
    m->ly = a; l = &a[m->nly++]; memset(l, 0, sizeof *l);
    wid(l->id, id); wid(l->name, name); l->z = z; l->vis = vis; l->selb = selb; l->lab = lab; sortz(m); return TRUE;
}
API BOOL WINAPI MAPGSI_RemoveLayer(Map *m, const char *id) {
    Layer *l = lay(m, id); if (!l) return FALSE;
    freeobjs(l); memmove(l, l + 1, (size_t)(m->ly + --m->nly - l) * sizeof *l); return TRUE;
}
API int WINAPI MAPGSI_GetLayerCount(Map *m) { return m ? m->nly : 0; }
API int WINAPI MAPGSI_GetLayerInfo(Map *m, LayerInfo *li, int size) {
    int i; if (!m) return 0; if (!li) return m->nly;
    for (i = 0; i < m->nly && i < size; i++) wcscpy(li[i].id, m->ly[i].id), wcscpy(li[i].name, m->ly[i].name);
    return i;
}
API BOOL WINAPI MAPGSI_SetLayerZOrder(Map *m, const char *id, int z) { Layer *l = lay(m, id); if (!l) return FALSE; l->z = z; sortz(m); return TRUE; }
#define LFLAG(N, F) API BOOL WINAPI MAPGSI_SetLayer##N(Map *m, const char *id, BOOL v) { Layer *l = lay(m, id); if (!l) return FALSE; l->F = v; return TRUE; }
LFLAG(Visible, vis)
LFLAG(Selectable, selb)
LFLAG(ShowLabel, lab)
API BOOL WINAPI MAPGSI_ClearObject(Map *m, const char *id) { Layer *l = lay(m, id); if (!l) return FALSE; freeobjs(l); return TRUE; }
API BOOL WINAPI MAPGSI_ShowLayerDialog(Map *m, HWND hw) { return m != NULL; }

/* objects: op 0 deselect (num 0: all), 1 select, 2 remove */
static BOOL each(Map *m, char **ids, int num, int op) {
    WCHAR (*w)[ID]; int i, j, k, x, *n; BOOL hit;
    if (!m || !(w = calloc(num > 0 ? (size_t)num : 1, sizeof *w))) return FALSE;
    for (x = 0; ids && x < num; x++) wid(w[x], ids[x]);
    for (i = 0; i < m->nly; i++) for (k = 0; k < 3; k++) for (j = m->ly[i].n[k] - 1; j >= 0; j--) {
        Layer *l = &m->ly[i]; Obj *o = &l->o[k][j];
        for (hit = op == 0 && num <= 0, x = 0; !hit && ids && x < num; x++) hit = !wcscmp(w[x], o->u.h.id);
        if (!hit) continue;
        if (op < 2) o->sel = op;
        else { if (k) free(*pts(k, &o->u, &n)); memmove(o, o + 1, (size_t)(--l->n[k] - j) * sizeof *o); }
    }
    free(w); return TRUE;
}
API BOOL WINAPI MAPGSI_RemoveObjects(Map *m, char **ids, int num) { return each(m, ids, num, 2); }
API BOOL WINAPI MAPGSI_SelectObjects(Map *m, char **ids, int num) { return each(m, ids, num, 1); }
API BOOL WINAPI MAPGSI_DeselectObjects(Map *m, char **ids, int num) { return each(m, ids, num, 0); }
static int get(Map *m, int k, const char *oid, const char *lid, char *out, int num, BOOL selOnly) {
    WCHAR w[ID], lw[ID]; int c = 0, i, j, *n; IxtadorPoint **p;
    if (!m) return 0;
    wid(w, oid); wid(lw, lid);
    for (i = 0; i < m->nly; i++) for (j = 0; (!lid || !wcscmp(m->ly[i].id, lw)) && j < m->ly[i].n[k]; j++) {
        Obj *o = &m->ly[i].o[k][j];
        if ((oid && wcscmp(o->u.h.id, w)) || (selOnly && !o->sel)) continue;
        if (out) { if (c >= num) return c; memcpy(out + c * ESZ[k], &o->u, ESZ[k]); if (k) p = pts(k, out + c * ESZ[k], &n), dup(p, n); }
        c++;
    }
    return c;
}
static BOOL add(Map *m, const char *lid, int k, const void *src) {
    Layer *l = lay(m, lid); Obj *a, *o; int *n; IxtadorPoint **p;
    if (!l || !src || !(a = realloc(l->o[k], (size_t)(l->n[k] + 1) * sizeof *a))) return FALSE;
    l->o[k] = a; o = &a[l->n[k]++]; memset(o, 0, sizeof *o); memcpy(&o->u, src, ESZ[k]);
    if (k) p = pts(k, &o->u, &n), dup(p, n);
    return TRUE;
}
static BOOL set(Map *m, int k, const char *in, int num) {
    int e, i, j;
    if (!m || (num > 0 && !in)) return FALSE;
    for (e = 0; e < num; e++) {
        const IxtadorMarker *sm = (const void *)(in + e * ESZ[k]); const IxtadorPolyline *sl = (const void *)sm; const IxtadorPolygon *sg = (const void *)sm;
        for (i = 0; i < m->nly; i++) for (j = 0; j < m->ly[i].n[k]; j++) {
            Obj *o = &m->ly[i].o[k][j];
            if (wcscmp(o->u.h.id, sm->id)) continue;
            if (k == 0 && (sm->mask & 1)) wcscpy(o->u.mk.text, sm->text);
            if (k == 0 && (sm->mask & 2)) o->u.mk.lon = sm->lon, o->u.mk.lat = sm->lat;
            if (k == 0 && (sm->mask & 4)) o->u.mk.iconStyle = sm->iconStyle;
            if (k == 0 && (sm->mask & 8)) o->u.mk.labelStyle = sm->labelStyle;
            if (k == 1 && (sl->mask & 1)) o->u.pl.lineStyle = sl->lineStyle;
            if (k == 2 && (sg->mask & 1)) o->u.pg.lineStyle = sg->lineStyle;
            if (k == 2 && (sg->mask & 2)) o->u.pg.fillStyle = sg->fillStyle;
        }
    }
    return TRUE;
}
API int WINAPI MAPGSI_FindSelectedMarkers(Map *m, IxtadorMarker *a, int num) { return get(m, 0, NULL, NULL, (char *)a, num, TRUE); }
API int WINAPI MAPGSI_FindSelectedPolylines(Map *m, IxtadorPolyline *a, int num) { return get(m, 1, NULL, NULL, (char *)a, num, TRUE); }
API int WINAPI MAPGSI_FindSelectedPolygons(Map *m, IxtadorPolygon *a, int num) { return get(m, 2, NULL, NULL, (char *)a, num, TRUE); }
API BOOL WINAPI MAPGSI_ImportObjects(Map *m, const char *lid, const char *path, BOOL overwrite) { return FALSE; }
API BOOL WINAPI MAPGSI_ExportObjects(Map *m, const char *lid, const char *path, BOOL selectedOnly) { return FALSE; }
API BOOL WINAPI MAPGSI_AddMarker(Map *m, const char *lid, IxtadorMarker *o) { return add(m, lid, 0, o); }
API int WINAPI MAPGSI_GetMarkers(Map *m, const char *oid, const char *lid, IxtadorMarker *a, int num) { return get(m, 0, oid, lid, (char *)a, num, FALSE); }
API BOOL WINAPI MAPGSI_SetMarkers(Map *m, IxtadorMarker *a, int num) { return set(m, 0, (char *)a, num); }
API BOOL WINAPI MAPGSI_AddPolyline(Map *m, const char *lid, IxtadorPolyline *o) { return add(m, lid, 1, o); }
API int WINAPI MAPGSI_GetPolylines(Map *m, const char *oid, const char *lid, IxtadorPolyline *a, int num) { return get(m, 1, oid, lid, (char *)a, num, FALSE); }
API BOOL WINAPI MAPGSI_SetPolylines(Map *m, IxtadorPolyline *a, int num) { return set(m, 1, (char *)a, num); }
API BOOL WINAPI MAPGSI_AddPolygon(Map *m, const char *lid, IxtadorPolygon *o) { return add(m, lid, 2, o); }
API int WINAPI MAPGSI_GetPolygons(Map *m, const char *oid, const char *lid, IxtadorPolygon *a, int num) { return get(m, 2, oid, lid, (char *)a, num, FALSE); }
API BOOL WINAPI MAPGSI_SetPolygons(Map *m, IxtadorPolygon *a, int num) { return set(m, 2, (char *)a, num); }

/* point lists: allocated here, freed by Clear*Point; size counts vertices, the array's size counts doubles */
#define POINTS(T) \
    API BOOL WINAPI MAPGSI_Add##T##Point(Ixtador##T *p, double lon, double lat) { double ll[2] = { lon, lat }; return p && addll(&p->points, &p->size, ll, 1); } \
    API BOOL WINAPI MAPGSI_Add##T##Points(Ixtador##T *p, const double *ll, int size) { return p && addll(&p->points, &p->size, ll, size / 2); } \
    API BOOL WINAPI MAPGSI_Clear##T##Point(Ixtador##T *p) { if (!p) return FALSE; free(p->points); p->points = NULL; p->size = 0; return TRUE; }
POINTS(Polyline)
POINTS(Polygon)

/* marker geometry */
API BOOL WINAPI MAPGSI_GetIconRect(Map *m, const char *id, BOOL screen, RECT *r) {
    IxtadorMarker *k = marker(m, id); POINT p; int s;
    if (!k || !r) return FALSE;
    topx(m, k->lon, k->lat, &p); if (screen) ClientToScreen(m->hwnd, &p);
    s = k->iconStyle.size > 0 ? k->iconStyle.size / 2 : 8; SetRect(r, p.x - s, p.y - s, p.x + s, p.y + s); return TRUE;
}
API BOOL WINAPI MAPGSI_GetLabelRect(Map *m, const char *id, BOOL screen, RECT *r) {
    IxtadorMarker *k = marker(m, id); POINT p;
    if (!k || !r) return FALSE;
    topx(m, k->lon + k->labelStyle.offsetX / ppd(m->zoom), k->lat - k->labelStyle.offsetY / ppd(m->zoom), &p); if (screen) ClientToScreen(m->hwnd, &p);
    SetRect(r, p.x, p.y - 16, p.x + 8 * (int)wcslen(k->text), p.y); return TRUE;
}
API BOOL WINAPI MAPGSI_CalcLabelOffset(Map *m, const char *id, int x, int y, double *ox, double *oy) {
    IxtadorMarker *k = marker(m, id); POINT p;
    if (!k || !ox || !oy) return FALSE;
    topx(m, k->lon, k->lat, &p); *ox = x - p.x; *oy = y - p.y; return TRUE;
}

/* styles: dialogs leave the style unchanged; samples draw plainly (colours as COLORREF) */
API BOOL WINAPI MAPGSI_ShowIconStyleDialog(Map *m, HWND hw, IconStyle *s) { return m && s; }
API BOOL WINAPI MAPGSI_ShowLabelStyleDialog(Map *m, HWND hw, LabelStyle *s) { return m && s; }
API BOOL WINAPI MAPGSI_ShowPolylineStyleDialog(Map *m, HWND hw, LineStyle *s) { return m && s; }
API BOOL WINAPI MAPGSI_ShowPolygonStyleDialog(Map *m, HWND hw, LineStyle *s, FillStyle *f) { return m && s && f; }
static BOOL sample(HDC dc, const RECT *r, UINT pen, int width, UINT brush, BOOL fill, int shape) {
    HPEN p; HBRUSH b; HGDIOBJ op, ob; int my = (r->top + r->bottom) / 2;
    if (!dc || !r) return FALSE;
    p = CreatePen(PS_SOLID, width > 0 ? width : 1, pen & 0xFFFFFF); b = fill ? CreateSolidBrush(brush & 0xFFFFFF) : (HBRUSH)GetStockObject(NULL_BRUSH);
    op = SelectObject(dc, p); ob = SelectObject(dc, b);
    if (shape == 0) Ellipse(dc, r->left + 2, r->top + 2, r->right - 2, r->bottom - 2);
    else if (shape == 1) MoveToEx(dc, r->left + 2, my, NULL), LineTo(dc, r->right - 2, my);
    else Rectangle(dc, r->left + 2, r->top + 2, r->right - 2, r->bottom - 2);
    SelectObject(dc, op); SelectObject(dc, ob); DeleteObject(p); if (fill) DeleteObject(b); return TRUE;
}
API BOOL WINAPI MAPGSI_DrawSampleIcon(HDC dc, RECT *r, IconStyle *s) { return s && sample(dc, r, s->backColor, 1, s->foreColor, TRUE, 0); }
API BOOL WINAPI MAPGSI_DrawSamplePolyline(HDC dc, RECT *r, LineStyle *s) { return s && sample(dc, r, s->color, s->width, 0, FALSE, 1); }
API BOOL WINAPI MAPGSI_DrawSamplePolygon(HDC dc, RECT *r, LineStyle *s, FillStyle *f) { return s && f && sample(dc, r, s->color, s->width, f->foreColor, f->type != 0, 2); }
API BOOL WINAPI MAPGSI_DrawSampleLabel(HDC dc, RECT *r, LabelStyle *s, const char *text) {
    RECT t;
    if (!dc || !r || !s) return FALSE;
    t = *r; SetBkMode(dc, TRANSPARENT); SetTextColor(dc, s->foreColor & 0xFFFFFF);
    DrawTextA(dc, text ? text : "", -1, &t, DT_CENTER | DT_VCENTER | DT_SINGLELINE); return TRUE;
}
API BOOL WINAPI MAPGSI_CreateIconBitmap(Map *m, HWND hw, IconStyle *s, HBITMAP *bmp) {
    HDC sc, dc; HGDIOBJ o; int n; RECT r;
    if (!s || !bmp) return FALSE;
    n = s->size > 0 ? s->size : 16; SetRect(&r, 0, 0, n, n);
    sc = GetDC(NULL); dc = CreateCompatibleDC(sc); *bmp = CreateCompatibleBitmap(sc, n, n);
    o = SelectObject(dc, *bmp); FillRect(dc, &r, (HBRUSH)GetStockObject(WHITE_BRUSH)); MAPGSI_DrawSampleIcon(dc, &r, s);
    SelectObject(dc, o); DeleteDC(dc); ReleaseDC(NULL, sc); return *bmp != NULL;
}

/* datum: Tokyo (Bessel) <-> JGD2000/JGD2011 (GRS80) by the three-parameter shift through ECEF */
static void toxyz(double a, double f, double lon, double lat, double *x) {
    double e2 = f * (2 - f), b = lat * D2R, l = lon * D2R, n = a / sqrt(1 - e2 * sin(b) * sin(b));
    x[0] = n * cos(b) * cos(l); x[1] = n * cos(b) * sin(l); x[2] = n * (1 - e2) * sin(b);
}
static void togeo(double a, double f, const double *x, double *lon, double *lat) {
    double e2 = f * (2 - f), p = hypot(x[0], x[1]), b = atan2(x[2], p * (1 - e2)), n, h; int i;
    for (i = 0; i < 8; i++) n = a / sqrt(1 - e2 * sin(b) * sin(b)), h = p / cos(b) - n, b = atan2(x[2], p * (1 - e2 * n / (n + h)));
    *lon = atan2(x[1], x[0]) / D2R; *lat = b / D2R;
}
static void tokyo(BOOL toJgd, double lon, double lat, double *rl, double *rt) {
    static const double d[3] = { -146.414, 507.337, 680.507 }, ea[2] = { 6377397.155, 6378137.0 }, ef[2] = { 1 / 299.152813, 1 / 298.257222101 };
    double x[3]; int i, s = toJgd ? 1 : -1;
    toxyz(ea[!toJgd], ef[!toJgd], lon, lat, x); for (i = 0; i < 3; i++) x[i] += s * d[i]; togeo(ea[toJgd], ef[toJgd], x, rl, rt);
}
API void *WINAPI MAPGSI_CreateItrfObject(void) { return calloc(1, sizeof(int)); }
API BOOL WINAPI MAPGSI_DeleteItrfObject(void *h) { free(h); return h != NULL; }
API int WINAPI MAPGSI_GetItrfObjectVersion(void *h) { return h ? 1 : 0; }
API int WINAPI MAPGSI_GetMeshDataCount(void *h) { return 0; }
API int WINAPI MAPGSI_GetItrfMeshDataCount(void *h) { return 0; }
API int WINAPI MAPGSI_ConvertDatum(void *h, int src, double lon, double lat, int dst, double *rl, double *rt) {
    if (!rl || !rt) return 0;
    *rl = *rt = 1800;
    if (!h || src < 0 || src > 2 || dst < 0 || dst > 2) return 0;
    *rl = lon; *rt = lat;
    if ((src == 0) != (dst == 0)) tokyo(src == 0, lon, lat, rl, rt);
    return 1;
}
API int WINAPI MAPGSI_ConvertTokyoToItrf(void *h, double lon, double lat, double *rl, double *rt) { return MAPGSI_ConvertDatum(h, 0, lon, lat, 1, rl, rt); }
API int WINAPI MAPGSI_ConvertItrfToTokyo(void *h, double lon, double lat, double *rl, double *rt) { return MAPGSI_ConvertDatum(h, 1, lon, lat, 0, rl, rt); }
API BOOL WINAPI MAPGSI_ConvertParamDataFile(const char *src, const char *dst, int version) { return FALSE; }
API BOOL WINAPI MAPGSI_ConvertParamDataFileV2(const char *src2000, const char *src2011, const char *dst, int version) { return FALSE; }
/* degrees <-> d.mmss */
API double WINAPI MAPGSI_ConvertDToDms(double v) {
    double s = floor(fabs(v) * 3600 * 1e6 + 0.5) / 1e6, d = floor(s / 3600), mi = floor((s - d * 3600) / 60);
    return copysign(d + mi / 100 + (s - d * 3600 - mi * 60) / 10000, v);
}
API double WINAPI MAPGSI_ConvertDmsToD(double v) {
    double a = fabs(v), d = floor(a), mi = floor((a - d) * 100 + 1e-9), s = ((a - d) * 100 - mi) * 100;
    return copysign(d + mi / 60 + s / 3600, v);
}
