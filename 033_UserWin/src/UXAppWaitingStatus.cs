/*
 * Provides WPF busy-indicator pieces: a status value holding a caption, arbitrary data and a
 * suspended flag, plus five ContentControl overlays that each take a DataTemplate from application
 * resources under a UXResourceKeys key. Every type's static constructor calls
 * UserWin_Library.Access() before its other static setup. At runtime the overlays stay out of
 * keyboard focus and tab order; in the designer they collapse instead. Four overlays choose their
 * template once, at initialization. UXBusyOverlay alone re-chooses it: when IsMovable changes,
 * when it loads, and on each UXApplication.BusyStateChangedHandler signal while it is loaded.
 */
namespace UserWin
{
using CommonHelpers;
using System;


public class UXAppWaitingStatus
{
/// <summary>
/// Shared instance with null caption, null data and IsSuspended false, because no constructor sets
/// the flag.
/// </summary>
public static readonly UXAppWaitingStatus Neutral = new UXAppWaitingStatus();

public UXAppWaitingStatus() {}

/// <summary>
/// Chains to the two-argument constructor with null data.
/// </summary>
public UXAppWaitingStatus([HOptional] String caption) : this(caption, /*(Object)*/null) {}

public UXAppWaitingStatus
(
	[HOptional]
	String caption,
	[HOptional]
	Object data
)
{
	_Caption_ = caption;
	_Data_ = data;
}

public String Caption
{
	get
	{
		return _Caption_;
	}
}

public Object Data
{
	get
	{
		return _Data_;
	}
}

/// <summary>
/// Internal so code in this assembly can change the values, while the public properties only read
/// them.
/// </summary>
internal String _Caption_;

internal Object _Data_;

public bool IsSuspended
{
	get
	{
		return _IsSuspended_;
	}
}

internal bool _IsSuspended_;

/// <summary>
/// MemberwiseClone is shallow, so the copy and the original share the same Data object and caption
/// string.
/// </summary>
internal UXAppWaitingStatus Duplicate()
{
	return (UXAppWaitingStatus)MemberwiseClone();
}

static UXAppWaitingStatus()
{
	UserWin_Library.Access();
}

}

} // UserWin


namespace UserWin
{
using CommonHelpers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Converter=System.Converter<System.Object, System.Object>;


public class UXBusyOverlay : System.Windows.Controls.ContentControl
{
[System.ComponentModel.DefaultValue(true)]
public static readonly System.Windows.DependencyProperty IsMovableProperty;

private const bool _IsMovableDefault_ = true;

[System.ComponentModel.DefaultValue(true)]
public bool IsMovable
{
	get
	{
		return GetIsMovable(this);
	}
	set
	{
		SetIsMovable(this, value);
	}
}

public static bool GetIsMovable
(
	UXBusyOverlay element
)
{
	return (Boolean)element.GetValue(IsMovableProperty);
}

public static void SetIsMovable
(
	UXBusyOverlay element,
	bool             value
)
{
	element.SetValue(IsMovableProperty, value);
}

protected override void OnInitialized
(
	EventArgs e
)
{
	base.OnInitialized(e);
	
	// Skipping the designer keeps resource lookups and the static event subscription out of
	// design-time rendering.
	if (!DesignerProperties.GetIsInDesignMode(this))
	{
		UpdateContentTemplate();
		Focusable = IsTabStop = false;
		// The static busy-state event keeps a reference to this overlay for as long as the
		// subscription lasts, so the handler is added while loaded and removed when unloaded.
		Loaded += delegate
		{
			// Loaded can fire more than once, and removing before adding keeps one subscription,
			// so the template is not recomputed twice per event.
			UXApplication.BusyStateChangedHandler -= UpdateContentTemplate;
			UXApplication.BusyStateChangedHandler += UpdateContentTemplate;
			// Busy state may have changed while the overlay was unloaded and not listening, so the
			// template is recomputed on every load.
			UpdateContentTemplate();
		};
		Unloaded += delegate
		{
			UXApplication.BusyStateChangedHandler -= UpdateContentTemplate;
		};
	}
	else
	{
		// Collapses the overlay so it does not cover the layout in the designer.
		Visibility = System.Windows.Visibility.Collapsed;
	}
}

private void UpdateContentTemplate()
{
	UpdateContentTemplate(/*instantAppearance: */false);
}

private void UpdateContentTemplate
(
	bool instantAppearance
)
{
	// The IsMovable change callback can run in the designer even though OnInitialized skipped
	// setup there.
	if (DesignerProperties.GetIsInDesignMode(this))
	{
		return;
	}
	
	// Picks a movable template only when IsMovable is true and waiting is not suspended; for
	// example IsMovable true, suspended, non-instant gives BusyOverlayDataTemplate, and IsMovable
	// true, not suspended, instant gives BusyOverlayInstantMovableDataTemplate.
	object templateKey = (IsMovable && !UXAppWaiting.IsSuspended) ? ((instantAppearance) ? UXResourceKeys.BusyOverlayInstantMovableDataTemplate : UXResourceKeys.BusyOverlayMovableDataTemplate) : ((instantAppearance) ? UXResourceKeys.BusyOverlayInstantDataTemplate : UXResourceKeys.BusyOverlayDataTemplate);
	// FindResource throws if the key is not found in the element's resource scope.
	ContentTemplate = (System.Windows.DataTemplate)FindResource(templateKey);
}

static UXBusyOverlay()
{
	UserWin_Library.Access();
	// The default of true matches _IsMovableDefault_ and the DefaultValue attributes, and every
	// change reselects the content template.
	IsMovableProperty = System.Windows.DependencyProperty.Register("IsMovable", typeof(bool), typeof(UXBusyOverlay),
	new System.Windows.FrameworkPropertyMetadata
	(
		true,
		delegate(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			((UXBusyOverlay)d).UpdateContentTemplate();
		}
	));
}

public UXBusyOverlay()
{
}

}

} // UserWin


namespace UserWin
{
using CommonHelpers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Converter=System.Converter<System.Object, System.Object>;


public class UXGradualBusyOverlay : System.Windows.Controls.ContentControl
{
protected override void OnInitialized
(
	EventArgs e
)
{
	base.OnInitialized(e);
	
	if (!DesignerProperties.GetIsInDesignMode(this))
	{
		// Template is fixed after initialization, because nothing here sets it again.
		ContentTemplate = (System.Windows.DataTemplate)FindResource(UXResourceKeys.GradualBusyOverlayDataTemplate);
		Focusable = IsTabStop = false;
	}
	else
	{
		Visibility = System.Windows.Visibility.Collapsed;
	}
}

static UXGradualBusyOverlay()
{
	UserWin_Library.Access();
}

public UXGradualBusyOverlay()
{
}

}

} // UserWin


namespace UserWin
{
using CommonHelpers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Converter=System.Converter<System.Object, System.Object>;


public class UXLittleBusyOverlay : System.Windows.Controls.ContentControl
{
protected override void OnInitialized
(
	EventArgs e
)
{
	base.OnInitialized(e);
	
	if (!DesignerProperties.GetIsInDesignMode(this))
	{
		// Same pattern as the gradual overlay, with its own resource key and no later template
		// change.
		ContentTemplate = (System.Windows.DataTemplate)FindResource(UXResourceKeys.LittleBusyOverlayDataTemplate);
		Focusable = IsTabStop = false;
	}
	else
	{
		Visibility = System.Windows.Visibility.Collapsed;
	}
}

static UXLittleBusyOverlay()
{
	UserWin_Library.Access();
}

public UXLittleBusyOverlay()
{
}

}

} // UserWin


namespace UserWin
{
using CommonHelpers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Converter=System.Converter<System.Object, System.Object>;


public class UXSimpleBusyOverlay : System.Windows.Controls.ContentControl
{
protected override void OnInitialized
(
	EventArgs e
)
{
	base.OnInitialized(e);
	
	if (!DesignerProperties.GetIsInDesignMode(this))
	{
		// Same fixed-template pattern, using the simple overlay's key.
		ContentTemplate = (System.Windows.DataTemplate)FindResource(UXResourceKeys.SimpleBusyOverlayDataTemplate);
		Focusable = IsTabStop = false;
	}
	else
	{
		Visibility = System.Windows.Visibility.Collapsed;
	}
}

static UXSimpleBusyOverlay()
{
	UserWin_Library.Access();
}

public UXSimpleBusyOverlay()
{
}

}

} // UserWin


namespace UserWin
{
using CommonHelpers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Converter=System.Converter<System.Object, System.Object>;


public class UXWaitCursorBusyOverlay : System.Windows.Controls.ContentControl
{
protected override void OnInitialized
(
	EventArgs e
)
{
	base.OnInitialized(e);
	
	if (!DesignerProperties.GetIsInDesignMode(this))
	{
		// Same fixed-template pattern, using the wait-cursor overlay's key.
		ContentTemplate = (System.Windows.DataTemplate)FindResource(UXResourceKeys.WaitCursorBusyOverlayDataTemplate);
		Focusable = IsTabStop = false;
	}
	else
	{
		Visibility = System.Windows.Visibility.Collapsed;
	}
}

static UXWaitCursorBusyOverlay()
{
	UserWin_Library.Access();
}

public UXWaitCursorBusyOverlay()
{
}

}

} // UserWin
