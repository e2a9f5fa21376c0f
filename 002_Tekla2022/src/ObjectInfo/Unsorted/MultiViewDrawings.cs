/*
 * XML node holding MeasureDefinition children with unique descriptions, which it serializes under
 * a MultiViewDrawings element.
 */
using System.Linq;

internal sealed class ParentNode : ModelNode
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetElementName()
	{
		return "MultiViewDrawings";
	}

	/// <summary>
	/// Adding a child of another type throws InvalidCastException. A duplicate description throws
	/// ArgumentException. Both checks run before base.AddChild, so a rejected child is never added.
	/// </summary>
	public sealed override void AddChild(ModelNode child)
	{
		MeasureDefinition measure = child as MeasureDefinition;
		if (measure == null)
		{
			throw new System.InvalidCastException(string.Format("Cast to {0} failed, can't cast to {1} from {2} type.", "MultiViewDrawings", typeof(MeasureDefinition), child.GetType().Name));
		}

		// The cast holds because this sealed override admits only MeasureDefinition children.
		if (GetChildren().Cast<MeasureDefinition>().Any((MeasureDefinition c) => c.GetDescription() == measure.GetDescription()))
		{
			throw new System.ArgumentException("List already contains MultiViewDrawings with such sheet name.");
		}

		base.AddChild(measure);
	}

	public override System.Xml.Linq.XElement ToXElement()
	{
		// With no children, null is returned so that no empty element is written.
		if (!GetChildren().Any())
		{
			return null;
		}

		System.Xml.Linq.XElement xElement = base.ToXElement();
		foreach (MeasureDefinition item in GetChildren().Cast<MeasureDefinition>())
		{
			xElement.Add(item.ToXElement());
		}

		return xElement;
	}
}
