/*
 * Reads a JSON record of process IDs from the temp folder and ends those whose names match the PDF
 * converters. It then rewrites the record with only the entries it kept. The class also offers
 * stateless geometry helpers for box bounds, vectors, plane sets and angle conversion. A nested
 * validator holds oversized dimensions and reports them in one message box, but only reports what
 * its two setters stored beforehand.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal sealed class UtilityHelpers
{
    /// <summary>
    /// Kill any stray pdf processes from past crashes
    /// </summary>
    public static void KillTrackedProcesses()
    {
        var folderPath = Path.GetTempPath();
        // The record's file name comes from the string table and is appended directly to the temp
        // path.
        var filePath = folderPath + StringTable.Get(-260693118);
        // Collects the entries to keep; any entry not copied here is dropped when the file is
        // rewritten.
        JObject pdfToKillData = new JObject();

        if (!File.Exists(filePath))
            return;

        var existingFileContent = File.ReadAllBytes(filePath);
        var existingJsonString = Encoding.UTF8.GetString(existingFileContent);
        var jsonObject = JObject.Parse(existingJsonString);

        foreach (var pair in jsonObject)
        {
            // Keys must be decimal process IDs. A non-numeric key throws FormatException and one
            // above int.MaxValue overflows in the conversion; neither is caught, so the file is
            // not rewritten.
            var processId = Convert.ToInt32(uint.Parse(pair.Key));
            Process thisProcess = null;
            try
            {
                // GetProcessById throws ArgumentException when no process has that ID, and the
                // catch below leaves such an entry out of the new record.
                thisProcess = Process.GetProcessById(processId);
                // The name test is a lower-cased substring match, so any process whose name
                // contains either word is killed.
                if (thisProcess != null && (thisProcess.ProcessName.ToLower().Contains("wkhtmltopdf") || thisProcess.ProcessName.ToLower().Contains("magick")))
                {
                    thisProcess.Kill();
                }
                else
                {
                    Logger.Warn("PDF process is running, but not the correct process - The process will be removed from the pdf process killer class.", null);
                    // A running process with another name is not killed, and its entry is copied
                    // back so it stays in the record.
                    pdfToKillData[pair.Key] = pair.Value;
                }

            }
            catch (ArgumentException)
            {
                // The process is no longer running - remove it from the list.
            }
        }

        var newDataString = JsonConvert.SerializeObject(pdfToKillData);
        var bytes = Encoding.UTF8.GetBytes(newDataString);
        // Overwrites the whole file, so killed and vanished IDs disappear from it.
        File.WriteAllBytes(filePath, bytes);
    }

    /// <summary>
    /// Returns the centres of the six faces of the axis-aligned box, ordered -X, +X, -Y, +Y, -Z,
    /// +Z. For min (0,0,0) and max (2,4,6) the centre is (1,2,3) and the points are (0,2,3),
    /// (2,2,3), (1,0,3), (1,4,3), (1,2,0), (1,2,6).
    /// </summary>
    public static List<Vector3D> SplitBounds(Vector3D min, Vector3D max)
    {
        // Equal coordinates pass, giving a flat box whose opposite face points coincide.
        if (min.X > max.X || min.Y > max.Y || min.Z > max.Z)
            throw new ArgumentException(StringTable.Get(-260693128));

        var center = (min + max) * 0.5;
        var halfX = Math.Abs(min.X - max.X) / 2.0;
        var halfY = Math.Abs(min.Y - max.Y) / 2.0;
        var halfZ = Math.Abs(min.Z - max.Z) / 2.0;

        var left = new Vector3D(center.X - halfX, center.Y, center.Z);
        var right = new Vector3D(center.X + halfX, center.Y, center.Z);
        var front = new Vector3D(center.X, center.Y - halfY, center.Z);
        var back = new Vector3D(center.X, center.Y + halfY, center.Z);
        var bottom = new Vector3D(center.X, center.Y, center.Z - halfZ);
        var top = new Vector3D(center.X, center.Y, center.Z + halfZ);

        return new List<Vector3D> { left, right, front, back, bottom, top };
    }

    public static Vector3D CreateVector(List<double> values)
    {
        // A null list yields (0,0,0); a non-null list needs at least three entries or the indexer
        // throws ArgumentOutOfRangeException.
        var x = values?[0] ?? 0.0;
        var y = values?[1] ?? 0.0;
        var z = values != null ? values[2] : 0.0;
        return new Vector3D(x, y, z);
    }

    /// <summary>
    /// Checks orientation only: there must be exactly six planes, each with a normal parallel or
    /// perpendicular to the first within 0.001. Positions are never compared, so six copies of one
    /// plane also pass.
    /// </summary>
    public static bool IsBoxClosed(List<Plane> planes)
    {
        if (planes.Count != 6)
            return false;

        var first = planes[0];
        foreach (var plane in planes)
        {
            var normal = plane.GetNormal();
            if (VectorComparer.AreParallel(normal, first.GetNormal(), 0.001) || VectorComparer.ArePerpendicular(normal, first.GetNormal(), 0.001))
                continue;

            return false;
        }

        return true;
    }

    public static double ToRadians(double degrees)
    {
        // The factor is π/180, so 180 degrees gives π.
        return 0.017453292519943295 * degrees;
    }

    public static double ToDegrees(double radians)
    {
        // The factor is 180/π, so π gives 180 degrees.
        return 57.29577951308232 * radians;
    }

    /// <summary>
    /// Holds only values above 1000; the fields stay 0 until a setter accepts one.
    /// </summary>
    public sealed class LimitValidator
    {
        private int _maxWidth;
        private int _maxDepth;
        private int _maxHeight;

        public void ReportViolations()
        {
            // Reports when height exceeds 1000, or when width and depth both do; one large width
            // or depth alone stays silent.
            if (_maxHeight <= 1000 && (_maxWidth <= 1000 || _maxDepth <= 1000))
                return;

            var message = Localization.Translate("\nThe projects are very very large - please keep in mind that Calbedex limits sizes.");

            if (_maxWidth > 1000 && _maxDepth > 1000)
                message += Localization.Translate("\n Projects are to large with possible faulty conversions of the following dimentions: {0}/{1} (Width/Height) expected max {2}x{2}", new object[] { _maxWidth, _maxDepth, 1000 });

            if (_maxHeight > 1000)
                message += Localization.Translate("\n A project exceeded {0} in porjection lines. Calbedex has set a maximum before a project with failed to be converted. MAX: {1}", new object[] { _maxHeight, 1000 });
            Logger.ShowMessageBox(Logger.Format(message, null));
        }

        /// <summary>
        /// Width and depth are stored together and only when both exceed 1000; otherwise the
        /// earlier values are kept and false is returned.
        /// </summary>
        public bool TrySetWidthDepth(int maxWidth, int maxDepth)
        {
            if (maxWidth > 1000 && maxDepth > 1000)
            {
                this._maxWidth = maxWidth;
                this._maxDepth = maxDepth;

                return true;
            }

            return false;
        }

        public bool TrySetHeight(int maxHeight)
        {
            if (maxHeight > 1000)
            {
                this._maxHeight = maxHeight;
                return true;
            }

            return false;
        }
    }
}
