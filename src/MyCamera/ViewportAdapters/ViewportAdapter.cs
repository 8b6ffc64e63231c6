using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyCamera.ViewportAdapters
{
    /// <summary>
    /// Maps a fixed virtual screen onto the device's viewport.
    /// </summary>
    public abstract class ViewportAdapter
    {
        protected ViewportAdapter(GraphicsDevice graphicsDevice, int virtualWidth, int virtualHeight)
        {
            GraphicsDevice = graphicsDevice;
            VirtualWidth = virtualWidth;
            VirtualHeight = virtualHeight;
        }

        public GraphicsDevice GraphicsDevice { get; private set; }
        public int VirtualWidth { get; private set; }
        public int VirtualHeight { get; private set; }
        public Viewport Viewport
        {
            get { return GraphicsDevice.Viewport; }
        }

        /// <summary>
        /// Virtual units -> viewport pixels.
        /// </summary>
        public abstract Matrix GetScaleMatrix();
    }
}
