/*
 * Collects standalone helpers: a holder pairing two linked nodes with an active flag, a routine
 * that kills processes recorded in a JSON file in the temp folder and rewrites that file,
 * axis-point and angle conversions, and a six-plane alignment test. The static helpers share no
 * state. Only ThresholdMonitor keeps values between calls, remembering oversize dimensions until
 * ReportLimitWarnings shows them.
 */
using Calbedex.Plugins.Core.Client.Shared.Extensions;
using Calbedex.Plugins.Core.Client.Shared.Services;
using Calbedex.Plugins.Core.Client.Tekla.Features.Export;
using Calbedex.Plugins.Core.Client.Tekla.Features.Export.Models;
using Calbedex.Plugins.Core.Logging;
using Calbedex.Plugins.Core.Utilities;
using FluentValidation.Results;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Tekla.Structures.Model;
using TSG = Tekla.Structures.Geometry3d;

internal sealed class LinkInfo
{
    public LinkedNode Primary;
    public LinkedNode Secondary;
    public bool IsActive;

    /// <summary>
    /// Starts active with only Primary set; Secondary stays null until a caller assigns it.
    /// </summary>
    public LinkInfo(LinkedNode grvalue)
    {
        this.Primary = grvalue;
        this.Secondary = null;
        this.IsActive = true;
    }
}
internal sealed class Utilities
{
    /// <summary>
    /// Keys are process ids. A running process whose lowercase name contains either pooled string
    /// is killed and dropped. Other running processes are logged and kept. Ids with no running
    /// process make GetProcessById throw ArgumentException and are dropped. A key that is not a
    /// number in uint range, or above int.MaxValue, throws before the file is rewritten.
    /// </summary>
    public static void KillStaleProcesses()
    {
        string tempPath = System.IO.Path.GetTempPath() + StringPool.GetString(744419918);

        if (!System.IO.File.Exists(tempPath))
            return;

        byte[] fileRaw = System.IO.File.ReadAllBytes(tempPath);
        Newtonsoft.Json.Linq.JObject jObj = Newtonsoft.Json.Linq.JObject.Parse(System.Text.Encoding.UTF8.GetString(fileRaw));
        Newtonsoft.Json.Linq.JObject newJObj = new Newtonsoft.Json.Linq.JObject();

        foreach (KeyValuePair<string, Newtonsoft.Json.Linq.JToken> item in jObj)
        {
            int value = Convert.ToInt32(uint.Parse(item.Key));

            System.Diagnostics.Process process = null;
            try
            {
                process = System.Diagnostics.Process.GetProcessById(value);

                if (process != null && process.ProcessName.ToLower().Contains(StringPool.GetString(744419953)) || process.ProcessName.ToLower().Contains(StringPool.GetString(744419939)))
                {
                    process.Kill();
                }
                else
                {
                    _ = Logger.LogInfo(StringPool.GetString(744419980), null);
                    newJObj[item.Key] = item.Value;
                }
            }
            catch (ArgumentException) { }
        }
        byte[] rawData = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(newJObj));

        System.IO.File.WriteAllBytes(tempPath, rawData);
    }

    /// <summary>
    /// Requires pt1 to be no greater than pt2 on every axis. Each point keeps one coordinate and
    /// zeroes the rest. For example, (0,2,4) and (10,6,8) give middle (5,4,6) and half-lengths 5,
    /// 2, 2, so the result is (0,0,0),(10,0,0),(0,2,0),(0,6,0),(0,0,4),(0,0,8).
    /// </summary>
    public static List<Vector32> CreateAxisPoints(Vector32 pt1, Vector32 pt2)
    {
        if (pt1.X > pt2.X || pt1.Y > pt2.Y || pt1.Z > pt2.Z)
            throw new ArgumentException(StringPool.GetString(744420020));

        Vector32 middlePt = (pt1 + pt2) * 0.5;

        double lengthX = Math.Abs(pt1.X - pt2.X) / 2;
        double lengthY = Math.Abs(pt1.Y - pt2.Y) / 2;
        double lengthZ = Math.Abs(pt1.Z - pt2.Z) / 2;

        Vector32 pt3 = new Vector32(middlePt.X - lengthX, 0, 0); // left
        Vector32 pt4 = new Vector32(middlePt.X + lengthX, 0, 0); // right
        Vector32 pt5 = new Vector32(0, middlePt.Y - lengthY, 0); // bottom
        Vector32 pt6 = new Vector32(0, middlePt.Y + lengthY, 0); // top
        Vector32 pt7 = new Vector32(0, 0, middlePt.Z - lengthZ); // out
        Vector32 pt8 = new Vector32(0, 0, middlePt.Z + lengthZ); // in

        return new List<Vector32>() { pt3, pt4, pt5, pt6, pt7, pt8 };
    }

    /// <summary>
    /// A null list yields the origin; otherwise, the first three values are used, and a list with
    /// fewer than three throws ArgumentOutOfRangeException from the indexer.
    /// </summary>
    public static Vector32 CreatePointFromList(List<double> axisParams)
    {
        double posX = axisParams?[0] ?? 0;
        double posY = axisParams?[1] ?? 0;
        double posZ = (axisParams != null) ? axisParams[2] : 0;

        Vector32 pointCandidate1 = new Vector32(posX, posY, posZ);

        return pointCandidate1;
    }

    /// <summary>
    /// Needs exactly six planes, each with a normal parallel or perpendicular to the first plane's
    /// within 0.001. The check is relative to that first plane, not to the world axes.
    /// </summary>
    public static bool IsAxisAlignedBox(List<Plane> planes)
    {
        if (planes.Count != 6)
        {
            return false;
        }

        Plane firstPlane = planes[0];
        foreach (Plane plane in planes)
        {
            Vector32 normal = plane.GetNormal();
            if (!VectorGeometry.IsParallel(normal, firstPlane.GetNormal(), 0.001) && !VectorGeometry.IsRightAngle(normal, firstPlane.GetNormal(), 0.001))
            {
                return false;
            }
        }
        return true;
    }

    public static double DegreesToRadians(double degrees)
    {
        // π/180, so 180 degrees gives π.
        double multiplier = 0.017453292519943295;
        double value = degrees;
        return multiplier * value;
    }

    public static double RadiansToDegrees(double radians)
    {
        // 180/π, so π radians gives 180.
        double multiplier = 57.29577951308232;
        double value = radians;
        return multiplier * value;
    }

    public sealed class ThresholdMonitor
    {
        private int width;
        private int height;
        private int drawingHeight;
        /// <summary>
        /// Fields start at 0 and only values above 1000 are ever stored, so a fresh monitor reports
        /// nothing, and once set, a warning cannot be cleared. For width 1200, height 1500 and
        /// drawingHeight 0, only the size part is added.
        /// </summary>
        public void ReportLimitWarnings()
        {
            if (drawingHeight <= 1000 && (width <= 1000 || height <= 1000))
            {
                return;
            }
            var message = Localizer.Translate(StringPool.GetString(744420707));

            if (width > 1000 && height > 1000)
                message += Localizer.Translate(StringPool.GetString(744420796), width, height, 1000);

            if (drawingHeight > 1000)
                message += Localizer.Translate(StringPool.GetString(744419862), drawingHeight, 1000);

            // Logged at Error but shown with the information icon.
            Logger.ShowInfoMessage(Logger.LogError(message, null));
        }

        /// <summary>
        /// Stores both values only when both exceed 1000, so width and height are either both 0 or
        /// both above 1000.
        /// </summary>
        public bool TrySetLimits(int tempWidth, int tempHeight)
        {
            if (tempWidth > 1000 && tempHeight > 1000)
            {
                width = tempWidth;
                height = tempHeight;
                return true;
            }
            return false;
        }

        public bool TrySetLimit(int tempDrawingHeight)
        {
            if (tempDrawingHeight > 1000)
            {
                drawingHeight = tempDrawingHeight;
                return true;
            }
            return false;
        }
    }
}
