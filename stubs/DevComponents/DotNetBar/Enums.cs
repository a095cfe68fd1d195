// Stand-in for DevComponents DotNetBar: the enumerations its callers use.
using System;

namespace DevComponents.DotNetBar
{
    [Flags]
    public enum eBorderSide { Left = 1, Right = 2, Top = 4 }
    public enum eBorderType { None, SingleLine }
    public enum eButtonColor { OrangeWithBackground, BlueWithBackground }
    /// <summary>0 shows the image alone when there is one.</summary>
    public enum eButtonStyle { ImageAndText = 1 }
    public enum eColorSchemePart
    {
        PanelBorder,
        PanelBackground,
        ItemText,
        BarBackground,
        BarDockedBorder,
        ItemPressedBackground,
        ItemPressedBackground2
    }
    public enum eCornerType { Square }
    public enum eDotNetBarStyle { StyleManagerControlled, Office2007, Metro }
    public enum eGrabHandleStyle { Caption }
    /// <summary>0 places the image left of the text.</summary>
    public enum eImagePosition { Top = 1 }
    /// <summary>0 places the item at the near end.</summary>
    public enum eItemAlignment { Far = 1 }
    public enum eLayoutType { DockContainer }
    public enum eMenuVisibility { VisibleAlways }
    public enum eOrientation { Vertical }
    public enum eProgressBarItemColor { Normal, Error }
    public enum eShortcut { F1, CtrlA, CtrlC, CtrlV, CtrlX, CtrlY, CtrlZ, Del, Ins }
    public enum eSplitterStyle { Office2007, Mozilla }
    public enum eStyleBorderType { Solid }
    public enum eTabLayoutType { FixedWithNavigationBox }
    /// <summary>0 places the tabs at the top.</summary>
    public enum eTabStripAlignment { Bottom = 1 }
    public enum eTabStripStyle { Office2007Document }
}
