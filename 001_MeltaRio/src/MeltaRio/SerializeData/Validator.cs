/*
 * Checks parameter objects, records, style holders, label-text settings and view columns against
 * fixed ranges and value sets. Every check is a static predicate that returns false at the first
 * failing rule and true otherwise, and nothing is kept between calls. Larger checks are built from
 * the small ones: each parameter overload runs the field checks its type needs, the Record check
 * tests every column index against the record's Fields, record subtypes run the Record check and
 * then their own indexes, and each list overload stops at its first invalid element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeltaRio.DcService;
using MeltaRio.Models;

namespace MeltaRio.SerializeData
{
    class Validator
    {

        /// <summary>
        /// StartPnt must be present; its node may be empty or 14 characters long, and its Lon and
        /// Lat may be empty but must be in range when given.
        /// </summary>
        public static bool Validate(CA3Param value)
        {
            if (!ValidateAreaDirection(value.AreaDirection))
                return false;
            if (!ValidateAreaKind(value.AreaKind))
                return false;
            if (!ValidateAreaRange(value.AreaRange))
                return false;
            if (!ValidateCalcKind(value.CalcKind))
                return false;
            if (!ValidateDatum(value.Datum))
                return false;
            if (!ValidateDonutPolygonLevel(value.DonutPolygonLevel))
                return false;
            if (!ValidatePolygonDetail(value.PolygonDetail))
                return false;
            if (!ValidatePolygonKind(value.PolygonKind))
                return false;
            if (!ValidatePolygonLevel(value.PolygonLevel))
                return false;
            // The null test comes first so the StartPnt reads after it never dereference null.
            if (value.StartPnt == null || !ValidateNodeCode(value.StartPnt.Node))
                return false;
            if (!ValidateLon(value.StartPnt.Lon, true))
                return false;
            if (!ValidateLat(value.StartPnt.Lat, true))
                return false;
            if (!ValidateTransport(value.Transport))
                return false;
            return true;
        }

        /// <summary>
        /// Unlike the CA3Param check, only the start point's node is tested here; its coordinates
        /// are not range-checked.
        /// </summary>
        public static bool Validate(COW3Param value)
        {
            if (!ValidateAreaDirection(value.AreaDirection))
                return false;
            if (!ValidateAreaKind(value.AreaKind))
                return false;
            if (!ValidateAreaRange(value.AreaRange))
                return false;
            if (!ValidateCalcKind(value.CalcKind))
                return false;
            if (!ValidateDatum(value.Datum))
                return false;
            if (!ValidateHighwayOutput(value.HighwayOutput))
                return false;
            if (value.StartPnt == null || !ValidateNodeCode(value.StartPnt.Node))
                return false;
            if (!ValidateTollOutput(value.TollOutput))
                return false;
            if (!ValidateTransport(value.Transport))
                return false;
            return true;
        }

        /// <summary>
        /// Only the area range is checked, so any non-negative value passes.
        /// </summary>
        public static bool Validate(CcParam value)
        {
            if (!ValidateAreaRange(value.AreaRange))
                return false;
            return true;
        }

        /// <summary>
        /// Checks calculation kind, datum, point output flag, ton-km type and transport bits.
        /// </summary>
        public static bool Validate(COPParam value)
        {
            if (!ValidateCalcKind(value.CalcKind))
                return false;
            if (!ValidateDatum(value.Datum))
                return false;
            if (!ValidatePntsOutput(value.PntsOutput))
                return false;
            if (!ValidateTonkmType(value.TonKmType))
                return false;
            if (!ValidateTransport(value.Transport))
                return false;
            return true;
        }

        /// <summary>
        /// Checks route options plus each 0-or-1 output flag.
        /// </summary>
        public static bool Validate(CRParam value)
        {
            if (!ValidateCalcKind(value.CalcKind))
                return false;
            if (!ValidateDatum(value.Datum))
                return false;
            if (!ValidateHighwayOutput(value.HighwayOutput))
                return false;
            if (!ValidatePntsOutput(value.PntsOutput))
                return false;
            if (!ValidateRnsOutput(value.RnsOutput))
                return false;
            if (!ValidateRouteKind(value.RouteKind))
                return false;
            if (!ValidateTollOutput(value.TollOutput))
                return false;
            if (!ValidateTransport(value.Transport))
                return false;
            if (!ValidateTrdsOutput(value.TrdsOutput))
                return false;
            return true;
        }

        public static bool Validate(CORParam value)
        {
            if (!ValidateCalcKind(value.CalcKind))
                return false;
            if (!ValidateDatum(value.Datum))
                return false;
            // FixEnd and FixStart must each lie between 0 and 1 inclusive.
            if (value.FixEnd < 0 || value.FixEnd > 1)
                return false;
            if (value.FixStart < 0 || value.FixStart > 1)
                return false;
            if (!ValidateHighwayOutput(value.HighwayOutput))
                return false;
            if (!ValidatePntsOutput(value.PntsOutput))
                return false;
            if (!ValidateRnsOutput(value.RnsOutput))
                return false;
            if (!ValidateRouteKind(value.RouteKind))
                return false;
            if (!ValidateTollOutput(value.TollOutput))
                return false;
            if (!ValidateTransport(value.Transport))
                return false;
            if (!ValidateTrdsOutput(value.TrdsOutput))
                return false;
            return true;
        }

        /// <summary>
        /// An empty code passes; otherwise exactly 14 characters are needed, so "12345" fails.
        /// </summary>
        public static bool ValidateNodeCode(string value)
        {
            return string.IsNullOrEmpty(value) || value.Length == 14;
        }

        /// <summary>
        /// Empty input returns allowNull; otherwise the value must parse and lie strictly between
        /// -180 and 180, so "180" and "-180" fail while "179.99" passes.
        /// </summary>
        public static bool ValidateLon(string value, bool allowNull)
        {
            if (string.IsNullOrEmpty(value))
                return allowNull;
            double d;
            return double.TryParse(value, out d) && -180 < d && d < 180;
        }

        /// <summary>
        /// The bounds are strict and narrower than the full latitude range, so "80" and "85.5" fail
        /// while "79.9" passes.
        /// </summary>
        public static bool ValidateLat(string value, bool allowNull)
        {
            if (string.IsNullOrEmpty(value))
                return allowNull;
            double d;
            return double.TryParse(value, out d) && -80 < d && d < 80;
        }

        /// <summary>
        /// Only 0 and 0x1000 are accepted; any other bit, alone or combined, fails.
        /// </summary>
        public static bool ValidateAreaDirection(int value)
        {
            return value == 0x1000 || value == 0;
        }

        public static bool ValidateAreaKind(int value)
        {
            return value == 1 || value == 2;
        }

        public static bool ValidateAreaRange(int value)
        {
            return value >= 0;
        }

        /// <summary>
        /// Calculation kind accepts only 1 or 2, while the datum check below accepts only 0 or 1.
        /// </summary>
        public static bool ValidateCalcKind(int value)
        {
            return value == 1 || value == 2;
        }

        public static bool ValidateDatum(int value)
        {
            return value == 0 || value == 1;
        }

        /// <summary>
        /// Donut levels run from -2 to 19 inclusive, while ValidatePolygonLevel allows -1 to 20
        /// inclusive.
        /// </summary>
        public static bool ValidateDonutPolygonLevel(int value)
        {
            return -2 <= value && value < 20;
        }

        public static bool ValidatePolygonDetail(int value)
        {
            // Only the two lowest bits may be set, giving 0 to 3; for 4, 4 & ~3 is 4, so it fails.
            return (value & ~0x03) == 0;
        }

        public static bool ValidatePolygonKind(int value)
        {
            return value == 1 || value == 2;
        }

        public static bool ValidatePolygonLevel(int value)
        {
            return -1 <= value && value <= 20;
        }

        public static bool ValidateTransport(int value)
        {
            // 95 is binary 1011111: the bits worth 1, 2, 4, 8, 16 and 64 may be set, the bit worth
            // 32 may not. So 65 (64 | 1) passes and 33 (32 | 1) fails, because 33 & ~95 leaves 32.
            const int kTransportFlag = 95;
            return (value & ~kTransportFlag) == 0;
        }

        /// <summary>
        /// This and the following output-flag checks accept only 0 or 1.
        /// </summary>
        public static bool ValidateHighwayOutput(int value)
        {
            return value == 1 || value == 0;
        }

        public static bool ValidateTollOutput(int value)
        {
            return value == 1 || value == 0;
        }

        public static bool ValidateTrdsOutput(int value)
        {
            return value == 1 || value == 0;
        }

        public static bool ValidatePntsOutput(int value)
        {
            return value == 1 || value == 0;
        }

        public static bool ValidateRnsOutput(int value)
        {
            return value == 1 || value == 0;
        }

        /// <summary>
        /// Ton-km type accepts only 1 or 2, unlike the 0-or-1 flags around it.
        /// </summary>
        public static bool ValidateTonkmType(int value)
        {
            return value == 1 || value == 2;
        }

        public static bool ValidateRouteKind(int value)
        {
            return value == 0 || value == 1;
        }

        public static bool Validate(NWInfo value)
        {
            var nwId = value.NWID;
            return true;
        }

        /// <summary>
        /// Every point needs both coordinates, since allowNull is false here; a polyline with no
        /// points passes.
        /// </summary>
        public static bool Validate(Polyline value)
        {
            foreach (var pnt in value.Pnts)
            {
                if (!ValidateLon(pnt.Lon, false))
                    return false;
                if (!ValidateLat(pnt.Lat, false))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A null polygon passes, so a list containing null entries also passes.
        /// </summary>
        public static bool Validate(Polygon value)
        {
            if (value != null)
            {
                foreach (var pnt in value.Pnts)
                {
                    if (!ValidateLon(pnt.Lon, false))
                        return false;
                    if (!ValidateLat(pnt.Lat, false))
                        return false;
                }
            }
            return true;
        }

        public static bool Validate(List<Polygon> value)
        {
            foreach (Polygon polygon in value)
            {
                if (!Validate(polygon))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts -1 and every position inside Fields: with 3 fields, -1, 0, 1 and 2 pass while -2
        /// and 3 fail.
        /// </summary>
        public static bool Validate(Record record, int index)
        {
            if (-1 > index || index >= record.Fields.Count)
                return false;
            return true;
        }

        public static bool ValidateIconShape(int value)
        {
            return 0 <= value && value <= 21;
        }

        public static bool ValidateIconType(int value)
        {
            return 0 <= value && value <= 3;
        }

        /// <summary>
        /// A missing holder is accepted; a present one needs shape 0 to 21, type 0 to 3 and a
        /// non-negative size.
        /// </summary>
        public static bool Validate(IconStyleHolder value)
        {
            if (value != null)
            {
                if (!ValidateIconShape(value.Shape))
                    return false;
                if (value.Size < 0)
                    return false;
                if (!ValidateIconType(value.Type))
                    return false;
            }
            return true;
        }

        public static bool ValidatePosition(int value)
        {
            return 0 <= value && value <= 8;
        }

        public static bool ValidateLabelType(int value)
        {
            return 0 <= value && value <= 3;
        }

        /// <summary>
        /// A missing holder is accepted; a present one needs position 0 to 8, label type 0 to 3 and
        /// a non-negative size.
        /// </summary>
        public static bool Validate(LabelStyleHolder value)
        {
            if (value != null)
            {
                if (!ValidatePosition(value.Position))
                    return false;
                if (value.Size < 0)
                    return false;
                if (!ValidateLabelType(value.Type))
                    return false;
            }
            return true;
        }

        public static bool ValidateFillType(int value)
        {
            return 0 <= value && value <= 8;
        }

        public static bool ValidateLineType(int value)
        {
            return 0 <= value && value <= 7;
        }

        /// <summary>
        /// A missing holder is accepted; a present one needs fill type 0 to 8, line type 0 to 7 and
        /// a non-negative line width.
        /// </summary>
        public static bool Validate(PolygonStyleHolder value)
        {
            if (value != null)
            {
                if (!ValidateFillType(value.FillType))
                    return false;
                if (!ValidateLineType(value.LineType))
                    return false;
                if (value.LineWidth < 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Shares ValidateLineType with the polygon check, so both allow line types 0 to 7.
        /// </summary>
        public static bool Validate(PolylineStyleHolder value)
        {
            if (value != null)
            {
                if (!ValidateLineType(value.Type))
                    return false;
                if (value.Width < 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Tests every column index against the record's own Fields, both style holders, the node
        /// code and a non-negative Number. allowNullLonLat decides only whether empty Lon or Lat
        /// strings pass; non-empty ones must always be in range.
        /// </summary>
        public static bool Validate(Record value, bool allowNullLonLat)
        {
            if (!Validate(value, value.AddressIndex))
                return false;
            if (!Validate(value, value.AddressCodeIndex))
                return false;
            if (!Validate(value, value.GeoLevelIndex))
                return false;
            if (!Validate(value.IconStyle))
                return false;
            if (!Validate(value.LabelStyle))
                return false;
            if (!Validate(value, value.LatIndex))
                return false;
            if (!ValidateLat(value.Lat, allowNullLonLat))
                return false;
            if (!Validate(value, value.LoadIndex))
                return false;
            if (!Validate(value, value.LonIndex))
                return false;
            if (!ValidateLon(value.Lon, allowNullLonLat))
                return false;
            if (!Validate(value, value.NameIndex))
                return false;
            if (!Validate(value, value.NodeIndex))
                return false;
            if (!ValidateNodeCode(value.Node))
                return false;
            if (value.Number < 0)
                return false;
            if (!Validate(value, value.ResultAddressIndex))
                return false;
            if (!Validate(value, value.ZipIndex))
                return false;
            return true;
        }

        /// <summary>
        /// Plain record lists require both coordinates on every record; an empty list passes.
        /// </summary>
        public static bool Validate(List<Record> value)
        {
            foreach (Record record in value)
            {
                if (!Validate(record, false))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the Record check with coordinates required, then tests the distance, time and toll
        /// column indexes against the same Fields.
        /// </summary>
        public static bool Validate(LocRecord value)
        {
            if (!Validate((Record)value, false))
                return false;
            if (!Validate((Record)value, value.DistKiloIndex))
                return false;
            if (!Validate((Record)value, value.DistMeterIndex))
                return false;
            if (!Validate((Record)value, value.HighwayDistKiloIndex))
                return false;
            if (!Validate((Record)value, value.HighwayDistMeterIndex))
                return false;
            if (!Validate((Record)value, value.HighwayTimeDsecIndex))
                return false;
            if (!Validate((Record)value, value.HighwayTimeHourIndex))
                return false;
            if (!Validate((Record)value, value.HighwayTimeMinuteIndex))
                return false;
            if (!Validate((Record)value, value.TimeDsecIndex))
                return false;
            if (!Validate((Record)value, value.TimeHourIndex))
                return false;
            if (!Validate((Record)value, value.TimeMinuteIndex))
                return false;
            if (!Validate((Record)value, value.TollLIndex))
                return false;
            if (!Validate((Record)value, value.TollLLIndex))
                return false;
            if (!Validate((Record)value, value.TollMIndex))
                return false;
            if (!Validate((Record)value, value.TollSIndex))
                return false;
            if (!Validate((Record)value, value.TollSSIndex))
                return false;
            return true;
        }

        public static bool Validate(List<LocRecord> value)
        {
            foreach (LocRecord record in value)
            {
                if (!Validate(record))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Coordinates are required, plus the two distance column indexes.
        /// </summary>
        public static bool Validate(DistRecord value)
        {
            if (!Validate((Record)value, false))
                return false;
            if (!Validate((Record)value, value.DistKiloIndex))
                return false;
            if (!Validate((Record)value, value.DistMeterIndex))
                return false;
            return true;
        }

        public static bool Validate(List<DistRecord> value)
        {
            foreach (DistRecord record in value)
            {
                if (!Validate(record))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Coordinates may be empty here; the interchange name, road name and toll indexes must
        /// still fit Fields.
        /// </summary>
        public static bool Validate(TrdRecord value)
        {
            if (!Validate((Record)value, true))
                return false;
            if (!Validate((Record)value, value.InICNameIndex))
                return false;
            if (!Validate((Record)value, value.InRdNameIndex))
                return false;
            if (!Validate((Record)value, value.OutICNameIndex))
                return false;
            if (!Validate((Record)value, value.OutRdNameIndex))
                return false;
            if (!Validate((Record)value, value.TollLIndex))
                return false;
            if (!Validate((Record)value, value.TollLLIndex))
                return false;
            if (!Validate((Record)value, value.TollMIndex))
                return false;
            if (!Validate((Record)value, value.TollSIndex))
                return false;
            if (!Validate((Record)value, value.TollSSIndex))
                return false;
            return true;
        }

        public static bool Validate(List<TrdRecord> value)
        {
            foreach (TrdRecord record in value)
            {
                if (!Validate(record))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Coordinates may be empty here; distance, division, time and toll indexes must still fit
        /// Fields.
        /// </summary>
        public static bool Validate(RnRecord value)
        {
            if (!Validate((Record)value, true))
                return false;
            if (!Validate((Record)value, value.DistKiloIndex))
                return false;
            if (!Validate((Record)value, value.DistMeterIndex))
                return false;
            if (!Validate((Record)value, value.DivisionIndex))
                return false;
            if (!Validate((Record)value, value.TimeDsecIndex))
                return false;
            if (!Validate((Record)value, value.TimeHourIndex))
                return false;
            if (!Validate((Record)value, value.TimeMinuteIndex))
                return false;
            if (!Validate((Record)value, value.TollLIndex))
                return false;
            if (!Validate((Record)value, value.TollLLIndex))
                return false;
            if (!Validate((Record)value, value.TollMIndex))
                return false;
            if (!Validate((Record)value, value.TollSIndex))
                return false;
            if (!Validate((Record)value, value.TollSSIndex))
                return false;
            return true;
        }

        public static bool Validate(List<RnRecord> value)
        {
            foreach (RnRecord record in value)
            {
                if (!Validate(record))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Compares the enum by its underlying value, accepting 0 up to and including NullableInt.
        /// </summary>
        public static bool ValidateFieldType(FieldType value)
        {
            return 0 <= value && value <= FieldType.NullableInt;
        }

        /// <summary>
        /// The name must be non-empty and equal, by case-sensitive string comparison, a name in the
        /// default settings list; any name the defaults lack fails.
        /// </summary>
        public static bool Validate(LabelTextSetting value, LabelTextSettings defaultSettings)
        {
            if (!ValidateFieldType(value.FieldType))
                return false;
            if (string.IsNullOrEmpty(value.Name) || !defaultSettings.Settings.Exists(x => x.Name == value.Name))
                return false;
            return true;
        }


        public static bool Validate(List<LabelTextSetting> value, LabelTextSettings defaultSettings)
        {
            foreach (LabelTextSetting setting in value)
            {
                if (!Validate(setting, defaultSettings))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Three rules must hold: no two columns share an Index, the column count equals the header
        /// count plus one when numberName is non-empty, and the Ids sorted ascending are exactly 0
        /// to n-1. With 3 headers and numberName "No", 4 columns are needed; Ids 2, 0, 3, 1 pass,
        /// while 0, 1, 1, 3 fail at position 2.
        /// </summary>
        public static bool Validate(List<ViewColumnData> value,
                                    string numberName,
                                    List<Header> headers)
        {
            // Grouping by Index keeps one column per distinct Index, so the count drops below
            // value.Count whenever an Index repeats.
            var idList = (from x in value
                          group x by x.Index into g
                          select g.First()).ToList();
            if (value.Count != idList.Count)
                return false;

            if (value.Count != headers.Count + (string.IsNullOrEmpty(numberName) ? 0 : 1))
                return false;

            var list = value.OrderBy(x => x.Id).ToList();
            // An empty column list passes only when there are no headers and numberName is empty.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Id != i)
                    return false;
            }
            return true;
        }

    }
}
