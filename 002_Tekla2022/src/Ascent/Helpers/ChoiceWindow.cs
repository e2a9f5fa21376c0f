/*
 * Shows a WPF window with five buttons, loaded from a markup resource whose path comes from
 * StringTable. The constructor stores the export app and sets the selected index to 1 before
 * InitializeComponent loads the markup. Loading calls IComponentConnector.Connect once per named
 * element, which stores each button and attaches its Click handler. GetSelectedIndex returns the
 * value set in the constructor, because SetSelectedIndex is called only there.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Wizard;

public sealed class ChoiceWindow : Window, IComponentConnector
{
	/// <summary>
	/// Kept from the constructor for the window's lifetime.
	/// </summary>
	private IfcExportApp app;

	private int selectedIndex;

	internal Button FirstButton;

	internal Button SecondButton;

	internal Button ThirdButton;

	internal Button FourthButton;

	internal Button FifthButton;

	private bool contentLoaded;

	public ChoiceWindow(IfcExportApp app)
	{
		this.app = app;
		SetSelectedIndex(1);
		InitializeComponent();
	}

	public int GetSelectedIndex()
	{
		return selectedIndex;
	}

	private void SetSelectedIndex(int index)
	{
		selectedIndex = index;
	}

	private void OnFirstButtonClick(object sender, RoutedEventArgs e)
	{
	}

	private void OnSecondButtonClick(object sender, RoutedEventArgs e)
	{
	}

	private void OnFifthButtonClick(object sender, RoutedEventArgs e)
	{
	}

	private void OnFourthButtonClick(object sender, RoutedEventArgs e)
	{
	}

	/// <summary>
	/// The contentLoaded guard means the markup is loaded at most once, even if this is called
	/// again.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCode]
	public void InitializeComponent()
	{
		if (contentLoaded)
		{
			return;
		}
		contentLoaded = true;
		Uri resourceLocator = new Uri(StringTable.Resolve(-1556089922), UriKind.Relative);
		global::System.Windows.Application.LoadComponent(this, resourceLocator);
	}

	[global::System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerNonUserCode]
	void global::System.Windows.Markup.IComponentConnector.Connect(global::System.Int32 connectionId, global::System.Object target)
	{
		// connectionId is the number the markup gives each named element, 1 to 5 here; any other
		// id only marks the content as loaded.
		switch (connectionId)
		{
		case 1:
			FirstButton = (global::System.Windows.Controls.Button)target;
			FirstButton.Click += new global::System.Windows.RoutedEventHandler(OnFirstButtonClick);
			break;
		case 2:
			SecondButton = (global::System.Windows.Controls.Button)target;
			SecondButton.Click += new global::System.Windows.RoutedEventHandler(OnSecondButtonClick);
			break;
		case 3:
			ThirdButton = (global::System.Windows.Controls.Button)target;
			ThirdButton.Click += delegate
			{
			};
			break;
		case 4:
			FourthButton = (global::System.Windows.Controls.Button)target;
			FourthButton.Click += new global::System.Windows.RoutedEventHandler(OnFourthButtonClick);
			break;
		case 5:
			FifthButton = (global::System.Windows.Controls.Button)target;
			FifthButton.Click += new global::System.Windows.RoutedEventHandler(OnFifthButtonClick);
			break;
		default:
			contentLoaded = true;
			break;
		}
	}
}
