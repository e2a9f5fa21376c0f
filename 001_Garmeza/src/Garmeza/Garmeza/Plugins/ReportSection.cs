/*
 * Report section data: a title, custom XML elements, an id, layers, panels, notes and a header.
 * The values sit behind properties and get/set pairs. CustomXml starts as an empty list, but the
 * other lists stay null until they are set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Calbedex.Plugins.Core.Shared.Models;

public sealed class ReportSection : Plugin_AbstractData
{
    private Guid _id;
    /// <summary>
    /// The getters return this same list instance, so changes a caller makes to it show up in the
    /// section.
    /// </summary>
    private List<Layer> _layers;
    private List<PluginFlags> _panels;
    private List<PluginSettings> _notes;
    private Vector3D _header;

    public string Title { get; set; }

    public List<XElement> CustomXml { get; set; } = new List<XElement>();

    public Guid GetId()
    {
        return _id;
    }

    public void SetId(Guid id)
    {
        _id = id;
    }

    public List<Layer> GetLayers()
    {
        return _layers;
    }

    public void SetLayers(List<Layer> layers)
    {
        _layers = layers;
    }

    public List<PluginFlags> GetPanels()
    {
        return _panels;
    }

    public void SetPanels(List<PluginFlags> panels)
    {
        _panels = panels;
    }

    public List<PluginSettings> GetNotes()
    {
        return _notes;
    }

    public void SetNotes(List<PluginSettings> notes)
    {
        _notes = notes;
    }

    public Vector3D GetHeader()
    {
        return _header;
    }

    public void SetHeader(Vector3D header)
    {
        _header = header;
    }
}
