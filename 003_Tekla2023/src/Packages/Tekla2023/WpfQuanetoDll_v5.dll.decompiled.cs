/*
 * Provides helpers for a plugin host: a mapping from element kinds to structural types, a buffer
 * that takes items unordered, sorts them once and then sends later additions to a heap, a 2D
 * affine transform that can be composed and inverted, a host that tracks plugin windows, and
 * filters over validation items. DocumentHost keeps two separate collections: Open and Navigate
 * add and remove entries in a map keyed by window title, while Register pushes onto a stack whose
 * top is the current window. Work that must run on the UI thread goes through
 * UiThreadInvoker.SendAndWait or a window's Dispatcher. After Dispose, Navigate does nothing and
 * both collections are cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calbedex.Plugins.Core.Shared.Services;
using WebHost;

internal static class ConversionExtensions2
{
	/// <summary>
	/// Wall, Beam and Column map to their namesakes; every other kind falls through to None.
	/// </summary>
	public static StructuralElementType ToBdb(this ElementKind kind)
	{
		switch (kind)
		{
		case ElementKind.Wall:
			return StructuralElementType.Wall;
		case ElementKind.Beam:
			return StructuralElementType.Beam;
		case ElementKind.Column:
			return StructuralElementType.Column;
		}
		return StructuralElementType.None;
	}
}
/// <summary>
/// A min-ordered queue with two stages. Items added before Sort go into a flat array, and Sort
/// orders them once through an index permutation. After Sort, additions go to the heap. Pop and
/// Peek compare the array's smallest remaining item with the heap's top and return the lesser.
/// </summary>
internal sealed class SortedBuffer<T> where T : class
{
	private IndexedHeap<T>.LessThan lessThan;

	private IndexedHeap<T> heap;

	/// <summary>
	/// Slots can be set to null by Remove; Pop and Remove skip null slots when trimming count.
	/// </summary>
	private T[] items;

	/// <summary>
	/// Permutation of item indices built by Sort; order[count-1] holds the index of the smallest
	/// remaining item.
	/// </summary>
	private int[] order;

	private int count;

	private int capacity;

	private bool sorted;

	private struct Range
	{
		internal int start;

		internal int end;
	}

	/// <summary>
	/// The same comparer orders both the array stage and the heap, so Pop and Peek can compare
	/// items across the two stages.
	/// </summary>
	public SortedBuffer(int initialCapacity, IndexedHeap<T>.LessThan comparer)
	{
		lessThan = comparer;
		heap = new IndexedHeap<T>(initialCapacity, comparer);
		items = new T[initialCapacity];
		count = 0;
		capacity = initialCapacity;
		sorted = false;
	}

	/// <summary>
	/// Empty only when the sorted array is used up and the heap holds nothing.
	/// </summary>
	public bool IsEmpty()
	{
		if (count != 0)
		{
			return false;
		}
		return heap.IsEmpty();
	}

	private static void Swap(ref int first, ref int second)
	{
		int temp = first;
		first = second;
		second = temp;
	}

	/// <summary>
	/// Quicksort on the index permutation with an explicit stack of ranges, finished by insertion
	/// sort. Ranges of eleven or fewer elements skip partitioning and go straight to the insertion
	/// pass.
	/// </summary>
	public void Sort()
	{
		Stack<Range> stack = new Stack<Range>();
		// Fixed starting seed for a linear congruential step (seed*1539415821+1, wrapping at
		// 2^32), so the same input always gets the same pivot sequence.
		uint seed = 2016473283u;
		int low = 0;
		int high = count - 1;
		// One extra slot keeps the array non-empty when count is zero.
		order = new int[count + 1];
		int value = 0;
		int i = low;
		while (i <= high)
		{
			order[i] = value;
			value++;
			i++;
		}
		stack.Push(new Range
		{
			start = low,
			end = high
		});
		while (stack.Count > 0)
		{
			Range range = stack.Pop();
			low = range.start;
			high = range.end;
			int j;
			while (high > low + 10)
			{
				seed = seed * 1539415821u + 1u;
				// Pivot index falls in [low, high]; for example low 0, high 20 takes seed mod 21.
				int index = low + (int)((long)(ulong)seed % (high - low + 1));
				int pivot = order[index];
				order[index] = order[low];
				order[low] = pivot;
				i = low - 1;
				j = high + 1;
				while (true)
				{
					i++;
					if (!lessThan(items[order[i]], items[pivot]))
					{
						continue;
					}
					do
					{
						j--;
					}
					while (!lessThan(items[pivot], items[order[j]]));
					Swap(ref order[i], ref order[j]);
					if (i >= j)
					{
						break;
					}
				}
				Swap(ref order[i], ref order[j]);
				// Pushes the larger side and keeps looping on the smaller side, so the stack stays
				// roughly logarithmic in depth.
				if (i - low < high - j)
				{
					stack.Push(new Range
					{
						start = j + 1,
						end = high
					});
					high = i - 1;
				}
				else
				{
					stack.Push(new Range
					{
						start = low,
						end = i - 1
					});
					low = j + 1;
				}
			}
			i = low + 1;
			while (i <= high)
			{
				int current = order[i];
				j = i;
				// An element moves left past every predecessor it is not less than, so larger
				// items come first and the smallest ends at the highest index, where Pop reads.
				while (j > low && !lessThan(items[current], items[order[j - 1]]))
				{
					order[j] = order[j - 1];
					j--;
				}
				order[j] = current;
				i++;
			}
		}
		// From here on Add no longer grows the array; new items go to the heap.
		capacity = count;
		sorted = true;
		heap.Heapify();
	}

	/// <summary>
	/// Before Sort, the handle encodes the array slot as a negative index: slot 0 gives -1 and slot
	/// 4 gives -5. Non-negative handles come from the heap.
	/// </summary>
	public HeapHandle Add(T item)
	{
		if (sorted)
		{
			return heap.Enqueue(item);
		}
		int result = count;
		count = count + 1;
		// Doubles the array once it fills; with capacity 4, adding the fourth item makes count 4
		// and capacity 8.
		if (count >= capacity)
		{
			capacity <<= 1;
			Array.Resize(ref items, capacity);
		}
		items[result] = item;
		return new HeapHandle
		{
			Index = -(result + 1)
		};
	}

	/// <summary>
	/// Returns the smaller of the array's last live item and the heap's top. The array wins ties,
	/// because the heap is chosen only when strictly less.
	/// </summary>
	public T Pop()
	{
		if (count == 0)
		{
			return heap.Dequeue();
		}
		T val = items[order[count - 1]];
		if (!heap.IsEmpty())
		{
			T val2 = heap.Peek();
			if (lessThan(val2, val))
			{
				return heap.Dequeue();
			}
		}
		// Steps count past slots nulled by Remove, so the next read lands on a live item or count
		// reaches zero.
		do
		{
			count--;
			if (count <= 0)
			{
				break;
			}
		}
		while (items[order[count - 1]] == null);
		return val;
	}

	public T Peek()
	{
		if (count == 0)
		{
			return heap.Peek();
		}
		T val = items[order[count - 1]];
		if (!heap.IsEmpty())
		{
			T val2 = heap.Peek();
			if (lessThan(val2, val))
			{
				return val2;
			}
		}
		return val;
	}

	/// <summary>
	/// Decodes the negative handle back to its slot, so -5 gives slot 4. Nulling a slot that is not
	/// at the end leaves it in place until Pop or a later Remove trims past it.
	/// </summary>
	public void Remove(HeapHandle handle)
	{
		int num = handle.Index;
		if (num >= 0)
		{
			heap.Remove(handle);
			return;
		}
		num = -(num + 1);
		items[num] = null;
		while (count > 0 && items[order[count - 1]] == null)
		{
			count--;
		}
	}
}
/// <summary>
/// 2x3 affine matrix in row-vector form: a point (x, y) maps to (m11·x + m21·y + dx, m12·x + m22·y
/// + dy).
/// </summary>
internal sealed class AffineTransform
{
	private double m11;

	private double m12;

	private double m21;

	private double m22;

	private double dx;

	private double dy;

	public AffineTransform()
	{
		SetM11(1.0);
		SetM12(0.0);
		SetM21(0.0);
		SetM22(1.0);
		SetDx(0.0);
		SetDy(0.0);
	}

	public AffineTransform(double[] values)
	{
		SetM11(values[0]);
		SetM12(values[1]);
		SetM21(values[2]);
		SetM22(values[3]);
		SetDx(values[4]);
		SetDy(values[5]);
	}

	public AffineTransform(double a11, double a12, double a21, double a22, double offsetX, double offsetY)
	{
		SetM11(a11);
		SetM12(a12);
		SetM21(a21);
		SetM22(a22);
		SetDx(offsetX);
		SetDy(offsetY);
	}

	public double GetM11()
	{
		return m11;
	}

	private void SetM11(double value)
	{
		m11 = value;
	}

	public double GetM12()
	{
		return m12;
	}

	private void SetM12(double value)
	{
		m12 = value;
	}

	public double GetM21()
	{
		return m21;
	}

	private void SetM21(double value)
	{
		m21 = value;
	}

	public double GetM22()
	{
		return m22;
	}

	private void SetM22(double value)
	{
		m22 = value;
	}

	public double GetDx()
	{
		return dx;
	}

	private void SetDx(double value)
	{
		dx = value;
	}

	public double GetDy()
	{
		return dy;
	}

	private void SetDy(double value)
	{
		dy = value;
	}

	/// <summary>
	/// Applies first, then second. For example, a translation by (5,0) followed by a scaling by 2
	/// gives m11 = 2 and dx = 10, so (1,0) maps to (12,0).
	/// </summary>
	private static AffineTransform Combine(AffineTransform first, AffineTransform second)
	{
		return new AffineTransform(first.GetM11() * second.GetM11() + first.GetM12() * second.GetM21(), first.GetM11() * second.GetM12() + first.GetM12() * second.GetM22(), first.GetM21() * second.GetM11() + first.GetM22() * second.GetM21(), first.GetM21() * second.GetM12() + first.GetM22() * second.GetM22(), first.GetDx() * second.GetM11() + first.GetDy() * second.GetM21() + second.GetDx(), first.GetDx() * second.GetM12() + first.GetDy() * second.GetM22() + second.GetDy());
	}

	public void Assign(double a11, double a12, double a21, double a22, double offsetX, double offsetY)
	{
		SetM11(a11);
		SetM12(a12);
		SetM21(a21);
		SetM22(a22);
		SetDx(offsetX);
		SetDy(offsetY);
	}

	public void Assign(AffineTransform other)
	{
		Assign(other.GetM11(), other.GetM12(), other.GetM21(), other.GetM22(), other.GetDx(), other.GetDy());
	}

	/// <summary>
	/// Appends other, which then applies after the existing transform; Translate, Scale, Rotate and
	/// Skew all compose this way.
	/// </summary>
	public void Multiply(AffineTransform other)
	{
		Assign(Combine(this, other));
	}

	/// <summary>
	/// Puts other before the existing transform.
	/// </summary>
	public void PreMultiply(AffineTransform other)
	{
		Assign(Combine(other, this));
	}

	public void Translate(double x, double y)
	{
		Multiply(Translation(x, y));
	}

	public static AffineTransform Translation(double x, double y)
	{
		return new AffineTransform(1.0, 0.0, 0.0, 1.0, x, y);
	}

	public double GetTranslationX()
	{
		return GetDx();
	}

	public double GetTranslationY()
	{
		return GetDy();
	}

	public void Scale(double x, double y)
	{
		Multiply(Scaling(x, y));
	}

	public static AffineTransform Scaling(double x, double y)
	{
		return new AffineTransform(x, 0.0, 0.0, y, 0.0, 0.0);
	}

	/// <summary>
	/// Equals the x scale factor only when no rotation or skew has been composed in.
	/// </summary>
	public double GetScaleX()
	{
		return GetM11();
	}

	public double GetScaleY()
	{
		return GetM22();
	}

	public void Rotate(double angle)
	{
		Multiply(Rotation(angle));
	}

	/// <summary>
	/// With angle π/2, the point (1,0) maps to (0,1), a counterclockwise turn with the y axis
	/// pointing up.
	/// </summary>
	public static AffineTransform Rotation(double angle)
	{
		return new AffineTransform(Math.Cos(angle), Math.Sin(angle), 0.0 - Math.Sin(angle), Math.Cos(angle), 0.0, 0.0);
	}

	public void Skew(double angleX, double angleY)
	{
		Multiply(Skewing(angleX, angleY));
	}

	public static AffineTransform Skewing(double angleX, double angleY)
	{
		return new AffineTransform(1.0, Math.Tan(angleX), Math.Tan(angleY), 1.0, 0.0, 0.0);
	}

	private double Determinant()
	{
		return GetM11() * GetM22() - GetM12() * GetM21();
	}

	public AffineTransform Inverse()
	{
		double num = Determinant();
		// Treats a determinant below 1e-9 in magnitude as singular and throws instead of dividing.
		if (Math.Abs(num) < 1E-09)
		{
			throw new InvalidOperationException(StringTable.Get(-260606627));
		}
		// The offset terms undo the translation; for a pure translation the determinant is 1 and
		// dx becomes -dx.
		return new AffineTransform(GetM22() / num, (0.0 - GetM12()) / num, (0.0 - GetM21()) / num, GetM11() / num, (GetM21() * GetDy() - GetDx() * GetM22()) / num, ((0.0 - GetM11()) * GetDy() + GetDx() * GetM12()) / num);
	}

	public void Reset()
	{
		Assign(1.0, 0.0, 0.0, 1.0, 0.0, 0.0);
	}

	public Point2D Transform(Point2D point)
	{
		return new Point2D(GetM11() * point.X + GetM21() * point.Y + GetDx(), GetM12() * point.X + GetM22() * point.Y + GetDy());
	}

	public Point2D[] Transform(Point2D[] points)
	{
		Point2D[] array = new Point2D[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			array[i] = Transform(points[i]);
		}
		return array;
	}

	public static AffineTransform Identity()
	{
		AffineTransform transform = new AffineTransform();
		transform.Reset();
		return transform;
	}

	public static BoundingBox CreateSegment(double x, double y, double width, double height)
	{
		return new BoundingBox(new Point2D(x, y), new Point2D(x + width, y + height));
	}

	/// <summary>
	/// Transforms all four corners, not just Min and Max, so a rotated box still gets bounds that
	/// enclose every corner.
	/// </summary>
	public static BoundingBox TransformSegment(BoundingBox box, AffineTransform transform)
	{
		BoundingBox result = new BoundingBox();
		result.Extend(transform.Transform(box.Min));
		result.Extend(transform.Transform(box.Max));
		result.Extend(transform.Transform(new Point2D(box.Min.X, box.Max.Y)));
		result.Extend(transform.Transform(new Point2D(box.Max.X, box.Min.Y)));
		return result;
	}
}
public sealed class DocumentHost : ICalbedexClient, IDisposable
{
	private sealed class WindowCloseContext
	{
		public WebViewWindow window;

		internal void CloseWindow()
		{
			window.ConfirmClose();
			window.Close();
		}
	}

	private sealed class DisplayContext
	{
		public WebViewWindow document;

		internal void DisplayDocument()
		{
			PluginHost.GetInstance().ShowWindow(document, null, null);
		}
	}

	private sealed class OpenContext<T> where T : CommandsBase
	{
		public IPluginWindow document;

		public ReportOptions options;

		public List<T> commands;

		internal void ExecuteCommands()
		{
			document.ShowMessage(ValidationState.GetProgramKind(), ValidationState.GetPluginVersionString(), options);
			if (commands == null)
			{
				return;
			}
			foreach (T item in commands)
			{
				document.RegisterCommands<CommandsBase>(item);
			}
		}
	}

	/// <summary>
	/// The top of this stack is the current window for GetCurrentContext, Stop and Start.
	/// </summary>
	private readonly LinkedStack<IPluginWindow> windowStack = new LinkedStack<IPluginWindow>();

	/// <summary>
	/// Keyed by the window title; only Open adds entries, and only Navigate and DisposeWindows
	/// remove them.
	/// </summary>
	private readonly Dictionary<string, IPluginWindow> windowsByLocation = new Dictionary<string, IPluginWindow>();

	private bool disposed = false;

	private bool isUnregistering = false;

	private readonly IntPtr windowHandle = IntPtr.Zero;

	public DocumentHost()
	{
		windowHandle = IntPtr.Zero;
	}

	public DocumentHost(IntPtr handle)
	{
		windowHandle = handle;
	}

	/// <summary>
	/// Navigate first disposes and unmaps any window already stored under this title, so reopening
	/// replaces it. If that window refuses to close, the entry stays, and the check below logs a
	/// warning and returns. Commands are registered on the UI thread before the window is stored.
	/// </summary>
	public void Open<CommandType>(IPluginWindow window, List<CommandType> commands, Uri helpUrl) where CommandType : CommandsBase
	{
		OpenContext<CommandType> context = new OpenContext<CommandType>();
		context.document = window;
		context.commands = commands;
		if (context.document == null)
		{
			Logger.Error(StringTable.Get(-260681879), null);
			return;
		}
		string assetLocation = context.document.GetWindowTitle();
		Navigate(assetLocation);
		context.options = new ReportOptions
		{
			ErrorCallback = Logger.GetErrorCallback(),
			ShowDialog = ValidationState.IsReady,
			HelpUrl = helpUrl
		};
		if (windowsByLocation.ContainsKey(assetLocation))
		{
			Logger.Warning(StringTable.Get(-260681976) + assetLocation, null);
			return;
		}
		UiThreadInvoker.SendAndWait(context.ExecuteCommands, null);
		windowsByLocation.Add(assetLocation, context.document);
	}

	public void Register(IPluginWindow window)
	{
		DisplayContext context = new DisplayContext();
		if (window == null)
		{
			return;
		}
		windowStack.Push(window);
		context.document = window as WebViewWindow;
		if (context.document == null)
		{
			return;
		}
		// Shows the window directly when already on an STA thread, and otherwise marshals the call
		// to the UI thread and waits.
		if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
		{
			PluginHost.GetInstance().ShowWindow(context.document, null, null);
		}
		else
		{
			UiThreadInvoker.SendAndWait(context.DisplayDocument, null);
		}
	}

	public void Unregister(IPluginWindow window)
	{
		// The flag turns a nested call made while one is in progress into a logged no-op.
		if (isUnregistering)
		{
			Logger.Info(StringTable.Get(-260682043), null);
			return;
		}
		isUnregistering = true;
		Register(window);
		isUnregistering = false;
	}

	public IPluginWindow OpenContext2(string location)
	{
		if (windowsByLocation.TryGetValue(location, out var value))
		{
			return value;
		}
		return null;
	}

	public IPluginWindow GetCurrentContext()
	{
		if (windowStack == null || windowStack.Count == 0)
		{
			return null;
		}
		return windowStack.Peek();
	}

	public IPluginWindow GetDefaultContext()
	{
		IPluginWindow window = GetCurrentContext();
		if (window != null)
		{
			return window;
		}
		if (windowsByLocation == null || windowsByLocation.Count == 0)
		{
			return null;
		}
		// With no current window, falls back to whatever entry the dictionary enumerates last.
		return windowsByLocation.LastOrDefault().Value;
	}

	/// <summary>
	/// Runs CloseCurrentWindow on the UI thread, which in turn dispatches to the window's own
	/// Dispatcher.
	/// </summary>
	public void Start()
	{
		UiThreadInvoker.SendAndWait(CloseCurrentWindow, null);
	}

	public void Stop()
	{
		WebViewWindow window = GetCurrentContext() as WebViewWindow;
		if (window != null)
		{
			PluginHost.GetInstance().CloseWindow(window);
		}
	}

	/// <summary>
	/// The window must have been stored through Open, because lookup is by title in the location
	/// map.
	/// </summary>
	public void RegisterService<ClientServiceType>(IPluginWindow window, Action<ClientServiceType> action) where ClientServiceType : BaseClientService, new()
	{
		if (window == null)
		{
			Logger.Error(StringTable.Get(-260682102), null);
			return;
		}
		string assetLocation = window.GetWindowTitle();
		IPluginWindow registered = OpenContext2(assetLocation);
		if (registered == null)
		{
			Logger.Error(StringTable.Get(-260682176), null);
			return;
		}
		registered.UseService<ClientServiceType>(action);
	}

	public void Navigate(string location)
	{
		if (disposed)
		{
			return;
		}
		IPluginWindow window = OpenContext2(location);
		if (window == null)
		{
			return;
		}
		WebViewWindow webViewWindow = window as WebViewWindow;
		// A WebViewWindow that does not allow closing is left open and mapped.
		if (webViewWindow != null && !webViewWindow.IsCloseAllowed())
		{
			return;
		}
		// Even when the window is not on the stack, it is still disposed and unmapped.
		if (!windowStack.Remove(window))
		{
			Logger.Error(StringTable.Get(-260682214), null);
		}
		window.Dispose();
		windowsByLocation.Remove(location);
	}

	public bool IsRegistered(IPluginWindow window)
	{
		if (window == null)
		{
			return false;
		}
		// The non-short-circuit & means IsVisible is called even when the window is not on the
		// stack.
		return window.IsVisible() & windowStack.Contains(window);
	}

	/// <summary>
	/// Only windows held in the location map are disposed; the stack is just cleared.
	/// </summary>
	private void DisposeWindows()
	{
		windowStack.Clear();
		foreach (IPluginWindow item in windowsByLocation.Values.OfType<IPluginWindow>())
		{
			item.Dispose();
		}
		windowsByLocation.Clear();
	}

	/// <summary>
	/// Repeat calls return early, so windows are disposed at most once.
	/// </summary>
	protected void Dispose2(bool disposing)
	{
		if (disposed)
		{
			return;
		}
		if (disposing)
		{
			DisposeWindows();
			windowStack.Clear();
			windowsByLocation.Clear();
		}
		disposed = true;
	}

	public void Dispose()
	{
		Dispose2(disposing: true);
		GC.SuppressFinalize(this);
	}

	public IntPtr GetWindowHandle()
	{
		return windowHandle;
	}

	private void CloseCurrentWindow()
	{
		WindowCloseContext context = new WindowCloseContext();
		context.window = GetCurrentContext() as WebViewWindow;
		if (context.window == null)
		{
			return;
		}
		// ConfirmClose runs before Close, both on the window's dispatcher thread.
		context.window.Dispatcher.Invoke(context.CloseWindow);
	}
}
internal sealed class ValidationRules : BaseValidator<ValidationItem>
{
	[Serializable]
	private sealed class Predicates
	{
		public static readonly Predicates Instance;

		public static Func<ValidationItem, bool> IsTabZeroOrMissingFilter;

		public static Func<ValidationItem, string> TabZeroLabelSelector;

		public static Func<ValidationItem, bool> IsTabNonZeroFilter;

		public static Func<ValidationItem, bool> HasTflFilter;

		public static Func<ValidationItem, bool> HasNoTfhValuesFilter;

		public static Func<ValidationItem, string> TfhLabelSelector;

		public static Func<ValidationItem, bool> HasTfjFilter;

		static Predicates()
		{
			Instance = new Predicates();
		}

		/// <summary>
		/// A missing Source counts as tab zero, so this and IsTabNonZero give opposite answers for
		/// every item.
		/// </summary>
		internal bool IsTabZeroOrMissing(ValidationItem item)
		{
			if (item.Source == null)
			{
				return true;
			}
			return item.Source.Tab == 0;
		}

		internal string GetTabZeroLabel(ValidationItem item)
		{
			return StringTable.Get(-260656127);
		}

		internal bool IsTabNonZero(ValidationItem item)
		{
			if (item.Source == null)
			{
				return false;
			}
			return item.Source.Tab != 0;
		}

		internal bool HasTfl(ValidationItem item)
		{
			// False for a null item as well as for a missing Source.
			SceneSource source = item?.Source;
			return source != null;
		}

		internal bool HasNoTfhValues(ValidationItem item)
		{
			// A null list gives false and an empty list gives true.
			List<long> list = item.LinkedIds;
			if (list != null)
			{
				return !list.Any();
			}
			return false;
		}

		internal string GetTfhLabel(ValidationItem item)
		{
			return StringTable.Get(-260656143);
		}

		internal bool HasTfj(ValidationItem item)
		{
			return item.OwnerId != 0;
		}
	}
}
