using System.Linq;
using System.Collections.Generic;
using System.Globalization;

public static class GridLineFactory
{
    private static List<LinkInfo> getUniformGridRanges(global::Tekla.Structures.Model.Grid grid, double[] xPositions, double[] yPositions, string[] ids)
    {
        var minY = yPositions.Min() - grid.ExtensionLeftY;
        var maxY = yPositions.Sum() + grid.ExtensionRightY;

        List<LinkInfo> gridRanges = new List<LinkInfo>();

        double currentPosition = 0.0;
        for (int i = 0; i < xPositions.Length; i++)
        {
            currentPosition += xPositions[i];
            Vector2D lowerPoint = new Vector2D(currentPosition, minY);
            Vector2D uppperPoint = new Vector2D(currentPosition, maxY);

            var id = i < ids.Length ? ids[i] : string.Empty;
            gridRanges.Add(new LinkInfo(lowerPoint, uppperPoint, id));
        }
        return gridRanges;
    }

    private static List<LinkInfo> getHorizontalGridRanges(global::Tekla.Structures.Model.Grid grid, double[] xPositions, double[] yPositions, string[] ids)
    {
        var minX = xPositions.Min() - grid.ExtensionLeftX;
        var maxX = xPositions.Sum() + grid.ExtensionRightX;

        List<LinkInfo> gridRanges = new List<LinkInfo>();

        double currentPosition = 0.0;
        for (int i = 0; i < yPositions.Length; i++)
        {
            currentPosition += yPositions[i];
            Vector2D lowerPoint = new Vector2D(minX, currentPosition);
            Vector2D uppperPoint = new Vector2D(maxX, currentPosition);

            var id = i < ids.Length ? ids[i] : string.Empty;
            gridRanges.Add(new LinkInfo(lowerPoint, uppperPoint, id));
        }

        return gridRanges;
    }

    private static double[] parsePositions(string positions)
    {
        var parsedPositions = new List<double>();
        var singlePostions = positions.Split();
        foreach (var singlePosition in singlePostions)
        {
            if (!singlePosition.Contains('*'))
            {
                parsedPositions.Add(double.Parse(singlePosition, CultureInfo.InvariantCulture));
                continue;
            }

            var rangeParams = singlePosition.Split('*');
            var count = double.Parse(rangeParams[0], CultureInfo.InvariantCulture);
            var value = double.Parse(rangeParams[1], CultureInfo.InvariantCulture);

            for (int i = 1; i <= count; i++)
            {
                parsedPositions.Add(value);
            }
        }

        return parsedPositions.ToArray();
    }

    private static Vector2D rotatePointAroundOrigin(Vector2D point, double angle, Vector2D triangleLegA, Vector2D triangleLegB, Vector2D finalTranslation, double originAngle)
    {
        point = rotatePoint(point, angle);

        point += triangleLegA;

        point = rotatePoint(point, originAngle);

        point += triangleLegB;

        point = GeometryExtensions.ToPoint2d(point);

        point = new Vector2D(point.Y, -point.X);

        point += finalTranslation;

        return point;
    }

    private static Vector2D rotatePoint(Vector2D point, double angle)
    {
        var cosAngle = System.Math.Cos(angle);
        var sinAngle = System.Math.Sin(angle);

        return new Vector2D(point.X * cosAngle - point.Y * sinAngle, point.X * sinAngle + point.Y * cosAngle);
    }
}
