/*
 * Recyclable, resettable holder whose GetValue returns T and hides the object-returning
 * IRecyclable.GetValue.
 */
using System.Web;

internal interface IResettableValue<T>:IRecyclable,IResettable
{
	[System.Runtime.CompilerServices.SpecialName]
	T GetValue();
}
