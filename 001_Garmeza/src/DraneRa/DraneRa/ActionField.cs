using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// The outline (bookmark tree) of a drawing, kept among its entities: it draws nothing, but moves, scales and turns
/// with the drawing so that its entries keep pointing at the same places.
/// </summary>
internal sealed class ActionField : FormElement
{
	public List<NestedEntity> Items = new List<NestedEntity>();

	public override void AddAssembly(Vector2D point)
	{
		Items.ForEach(item => item.Move(point));
	}

	public override void SetScale(double scale)
	{
		Items.ForEach(item => item.Scale(scale));
	}

	public override void ScaleAssembly(double scale, Vector2D origin)
	{
		Items.ForEach(item => item.Rotate(scale, origin));
	}

	public override void CalculateLayout(BoundingBox2 bounds)
	{
	}

	public override void CollectItems(ref List<Vector2D> points, ref List<int> indices, BoundingBox2 bounds)
	{
	}

	public override XElement ToXml(bool includeAll, int level)
	{
		XElement element = new XElement(TypeNames[typeof(ActionField)]);
		if (includeAll)
		{
			element.SetAttributeValue("order", Order.ToString());
		}
		foreach (NestedEntity item in Items)
		{
			element.Add(item.ToXml());
		}
		return element;
	}

	public override bool IsValid()
	{
		return Items.Count > 0;
	}

	/// <summary>Reads an outline written by ToXml.</summary>
	internal static ActionField FromXml(XElement element)
	{
		ActionField field = new ActionField();
		foreach (XElement item in element.Elements("item"))
		{
			field.Items.Add(NestedEntity.FromXml(item, 0));
		}
		return field;
	}
}
