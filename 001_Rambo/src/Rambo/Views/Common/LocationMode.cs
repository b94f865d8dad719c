/*
 * Location modes, buying, moving or normal, with implicit values from 0.
 */
namespace Rambo.Views.Common
{
    public enum LocationMode
    {
        Buying, 
        Moving, 
        Normal,
    }
}
