using Microsoft.Xna.Framework;

namespace Kraken.Xna.Input
{
    /// <summary>
    /// An object that the input service can send events to. It is on screen at Position, with
    /// Rectangle's Width and Height.
    /// </summary>
    public interface IKInputObject
    {
        bool HasFocus { get; set; }
        bool InputEnabled { get; set; }
        Vector3 Position { get; set; }
        Rectangle Rectangle { get; set; }
        bool Visible { get; set; }
    }
}
