using System;
using System.Net.Http.Headers;
using System.Xml.Linq;

internal sealed class GeoLocation : ModelNode
{
    private readonly string dataJson;
    private readonly Vector3D batchCommand;
    private readonly double timeStamp;
    private readonly string signature;

    public GeoLocation(string dataJson, Vector3D batchCommand, double timeStamp, string signature)
    {
        if (string.IsNullOrWhiteSpace(dataJson))
            throw new ArgumentException("Invalid RPC JSON String");

        if (dataJson == Guid.Empty.ToString())
            throw new ArgumentException("Invalid RPC JSON String because unique id is missing, or not transmitted to RPC server");

        if (!batchCommand.IsFinite())
            throw new ArgumentException($"Invalid {nameof(batchCommand)} '{batchCommand}'");

        if (timeStamp < -360 || timeStamp > 360)
            throw new ArgumentException($"Invalid {nameof(timeStamp)}");

        if (string.IsNullOrWhiteSpace(signature))
            throw new ArgumentException($"Invalid {nameof(signature)}");

        this.dataJson = dataJson;
        this.batchCommand = batchCommand;
        this.timeStamp = timeStamp;
        this.signature = signature;
    }

    public override string GetElementName() { return "Request"; }

    public override XElement ToXElement()
    {
        var element = base.ToXElement();

        element.SetAttributeValue("data-json", dataJson);
        element.SetAttributeValue("batch-command", batchCommand);
        element.SetAttributeValue("timestamp", timeStamp);
        element.SetAttributeValue("signature", signature);

        return element;
    }
}
