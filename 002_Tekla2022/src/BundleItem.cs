/*
 * Holds an amount and a discount list for an item node, and grows a tree of rescaled copies whose
 * discount sums roll up through GetTotal. Rescale attaches each new copy as a child of the item it
 * came from, so totals taken afterwards include it.
 */
using System;
using System.Runtime.CompilerServices;

internal partial class BundleItem : ItemNode
{
	private double amount;

	private EntryList discount;

	internal double GetAmount()
	{
		return this.amount;
	}

	internal void SetAmount(double value)
	{
		this.amount = value;
	}

	public EntryList GetDiscount()
	{
		return this.discount;
	}

	private void SetDiscount(EntryList value)
	{
		this.discount = value;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal override ItemNode Rescale(PointList points)
	{
		ItemNode copy = new BundleItem(this);
		(copy as BundleItem).SetAmount(this.GetAmount());
		(copy as BundleItem).SetDiscount(MathHelper.Scale(points, 1.0 / this.GetAmount()));
		this.Children.Add(copy);
		return copy;
	}

	public BundleItem this[int index]
	{
		get
		{
			if (index < 0 || index >= this.Children.Count)
			{
				throw new InvalidOperationException();
			}
			return (BundleItem)this.Children[index];
		}
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public double GetTotal()
	{
		// A null discount adds nothing, and the sum then recurses into every child, so each copy
		// made by Rescale adds its own sum and its children's sums.
		double total = (this.GetDiscount() == null) ? 0.0 : MathHelper.Sum(this.GetDiscount());
		foreach (BundleItem child in this.Children)
		{
			total += child.GetTotal();
		}
		return total;
	}
}
