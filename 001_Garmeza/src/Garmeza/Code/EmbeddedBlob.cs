/*
 * Wraps a named byte payload as a form element that takes no part in geometry. Its layout, scaling
 * and item-collection overrides do nothing, and it always reports itself valid. It round-trips
 * through an XML element "a" that stores the key in "k" and the bytes as Base64 in "d".
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

internal sealed class EmbeddedBlob : FormElement
{
    public string Name;

    public byte[] Data;

    public string Description;

    public EmbeddedBlob(string key, byte[] data)
    {
        this.Name = key;
        this.Data = data;
        // Order starts at -1, and FromXElement goes through this constructor, so a reloaded blob
        // never keeps a saved order.
        this.Order = -1;
    }

    public override void AddAssembly(Vector2D value)
    {
    }

    public override void SetScale(double value)
    {
    }

    public override void ScaleAssembly(double value, Vector2D vector)
    {
    }

    public override void CalculateLayout(BoundingBox2 matrix)
    {
    }

    public override void CollectItems(ref List<Vector2D> coords, ref List<int> faceIndexes, BoundingBox2 matrix)
    {
    }

    public override bool IsValid()
    {
        return true;
    }

    public override XElement ToXml(bool writeOrderPosition, int revision = 5)
    {
        return new XElement("a", new object[]
        {
            new XAttribute("k", DrawingLoader.ReplacePattern(this.Name, "FileInfo_Version").ToString()),
            new XAttribute("d", Convert.ToBase64String(this.Data)),
            writeOrderPosition ? new XAttribute("o", this.Order.ToString()) : null
        });
    }

    internal static EmbeddedBlob FromXElement(XElement element)
    {
        // Only "k" and "d" are read. A missing attribute throws NullReferenceException, and
        // malformed Base64 throws FormatException.
        return new EmbeddedBlob(element.Attribute("k").Value, Convert.FromBase64String(element.Attribute("d").Value));
    }
}
