using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal sealed class ProcessCleanup
{
    public static void KillStaleProcesses()
    {
        string path = Path.GetTempPath() + ResourceStrings.LookupString(-337364628);
        if (!File.Exists(path))
        {
            return;
        }
        byte[] content = File.ReadAllBytes(path);
        JObject entries = JObject.Parse(Encoding.UTF8.GetString(content));
        JObject remaining = new JObject();
        foreach (KeyValuePair<string, JToken> entry in entries)
        {
            int processId = Convert.ToInt32(uint.Parse(entry.Key));
            Process process = null;
            try
            {
                process = Process.GetProcessById(processId);
                if (process != null && process.ProcessName.ToLower().Contains(ResourceStrings.LookupString(-337364653)) || process.ProcessName.ToLower().Contains(ResourceStrings.LookupString(-337364671)))
                {
                    process.Kill();
                }
                else
                {
                    Logger.LogDebug(ResourceStrings.LookupString(-337364562), null);
                    remaining[entry.Key] = entry.Value;
                }
            }
            catch (ArgumentException)
            {
            }
        }
        byte[] output = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(remaining));
        File.WriteAllBytes(path, output);
    }

    public static List<Vector3D> GetSubdivisionPoints(Vector3D min, Vector3D max)
    {
        if (min.X > max.X || min.Y > max.Y || min.Z > max.Z)
        {
            throw new ArgumentException(ResourceStrings.LookupString(-337364586));
        }
        Vector3D center = (min + max) * 0.5;
        double halfX = Math.Abs(min.X - max.X) / 2;
        double halfY = Math.Abs(min.Y - max.Y) / 2;
        double halfZ = Math.Abs(min.Z - max.Z) / 2;
        Vector3D xLow = new Vector3D(center.X - halfX, center.Y, center.Z);
        Vector3D xHigh = new Vector3D(center.X + halfX, center.Y, center.Z);
        Vector3D yLow = new Vector3D(center.X, center.Y - halfY, center.Z);
        Vector3D yHigh = new Vector3D(center.X, center.Y + halfY, center.Z);
        Vector3D zLow = new Vector3D(center.X, center.Y, center.Z - halfZ);
        Vector3D zHigh = new Vector3D(center.X, center.Y, center.Z + halfZ);
        return new List<Vector3D>
        {
            xLow, xHigh, yLow, yHigh, zLow, zHigh
        };
    }

    public static Vector3D CreateVector(List<double> values)
    {
        double x = values?[0] ?? 0;
        double y = values?[1] ?? 0;
        double z = values != null ? values[2] : 0;
        return new Vector3D(x, y, z);
    }

    public static bool AreEdgesAligned(List<Plane> planes)
    {
        if (planes.Count != 6)
        {
            return false;
        }
        Plane first = planes[0];
        foreach (Plane plane in planes)
        {
            Vector3D direction = plane.GetDirection();
            if (!Rotation.AreParallel(direction, first.GetDirection(), 0.001) && !Rotation.IsRightAngle(direction, first.GetDirection(), 0.001))
            {
                return false;
            }
        }
        return true;
    }

    public static double ToRadians(double degrees)
    {
        return 0.017453292519943295 * degrees;
    }

    public static double ToDegrees(double radians)
    {
        return 57.29577951308232 * radians;
    }

    public sealed class SizeLimitTracker
    {
        private int width;

        private int height;

        private int area;

        public void ReportOversize()
        {
            if (this.area <= 1000)
            {
                if (this.width <= 1000 || this.height <= 1000)
                {
                    return;
                }
            }
            string message = LocalizationManager.Translate(ResourceStrings.LookupString(-337363391));
            if (this.width > 1000 && this.height > 1000)
            {
                message += LocalizationManager.Translate(ResourceStrings.LookupString(-337363298), new object[]
                {
                    this.width,
                    this.height,
                    1000
                });
            }
            if (this.area > 1000)
            {
                message += LocalizationManager.Translate(ResourceStrings.LookupString(-337364684), new object[]
                {
                    this.area,
                    1000
                });
            }
            Logger.NotifyUser(Logger.LogWarning(message, null));
        }

        public bool TrySetDimensions(int newWidth, int newHeight)
        {
            if (newWidth > 1000 && newHeight > 1000)
            {
                this.width = newWidth;
                this.height = newHeight;
                return true;
            }
            return false;
        }

        public bool TrySetArea(int newArea)
        {
            if (newArea > 1000)
            {
                this.area = newArea;
                return true;
            }
            return false;
        }
    }
}
