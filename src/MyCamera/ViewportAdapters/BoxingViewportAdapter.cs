using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyCamera.ViewportAdapters
{
    /// <summary>
    /// Maps a fixed virtual screen onto the device: scales it as large as the back buffer allows
    /// without changing its aspect ratio, centres it, and makes that boxed area the device's
    /// viewport (the rest stays as bars).
    /// </summary>
    public class BoxingViewportAdapter
    {
        public BoxingViewportAdapter(GameWindow window, GraphicsDevice graphicsDevice, int virtualWidth, int virtualHeight)
        {
            GraphicsDevice = graphicsDevice;
            VirtualWidth = virtualWidth;
            VirtualHeight = virtualHeight;
            window.ClientSizeChanged += OnClientSizeChanged;
            Reset();
        }

        public GraphicsDevice GraphicsDevice { get; private set; }
        public int VirtualWidth { get; private set; }
        public int VirtualHeight { get; private set; }
        public Viewport Viewport
        {
            get { return GraphicsDevice.Viewport; }
        }

        private void OnClientSizeChanged(object sender, EventArgs e)
        {
            Reset();
        }

        public void Reset()
        {
            PresentationParameters pp = GraphicsDevice.PresentationParameters;
            int width = pp.BackBufferWidth;
            int height = pp.BackBufferHeight;
            float scale = Math.Min((float)width / VirtualWidth, (float)height / VirtualHeight);
            int boxWidth = (int)(VirtualWidth * scale + 0.5f);
            int boxHeight = (int)(VirtualHeight * scale + 0.5f);
            GraphicsDevice.Viewport = new Viewport((width - boxWidth) / 2, (height - boxHeight) / 2, boxWidth, boxHeight);
        }

        /// <summary>
        /// Virtual units -> viewport pixels.
        /// </summary>
        public Matrix GetScaleMatrix()
        {
            float scale = (float)Viewport.Width / VirtualWidth;
            return Matrix.CreateScale(scale, scale, 1f);
        }
    }
}
