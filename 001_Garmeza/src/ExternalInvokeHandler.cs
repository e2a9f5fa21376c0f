/*
 * Callback signature that takes a point, object arguments and float values, and returns any
 * object.
 */
using System.Web;
using Tekla.Structures.Model.UI;

internal delegate object ExternalInvokeHandler(Vector3 point, object[] args, float[] values);
