/*
 * Names a bill window's bar buttons; ToolbarManager picks each caption by the value's number, so
 * the order matters.
 */
namespace Torvoza.Controls
{
    /// <summary>
    /// 工具栏按钮
    /// </summary>
    public enum ToolbarItems
    {
        New,
        Copy,
        Modify,
        Delete,
        Up,
        Down,
        Design,
        Exit
    }
}
