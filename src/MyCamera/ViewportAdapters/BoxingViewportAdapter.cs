using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyCamera.ViewportAdapters
{
    /// <summary>
    /// Scales the virtual screen as large as the back buffer allows without changing its aspect
    /// ratio, centres it, and makes that boxed area the device's viewport (the rest stays as bars).
    /// </summary>
    public class BoxingViewportAdapter : ViewportAdapter
    {
        public BoxingViewportAdapter(GameWindow window, GraphicsDevice graphicsDevice, int virtualWidth, int virtualHeight)
            : base(graphicsDevice, virtualWidth, virtualHeight)
        {
            window.ClientSizeChanged += OnClientSizeChanged;
            Reset();
        }

        public BoxingMode BoxingMode { get; private set; }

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

            if (boxWidth < width)
            {
                BoxingMode = BoxingMode.Pillarbox;
            }
            else if (boxHeight < height)
            {
                BoxingMode = BoxingMode.Letterbox;
            }
            else
            {
                BoxingMode = BoxingMode.None;
            }
            GraphicsDevice.Viewport = new Viewport((width - boxWidth) / 2, (height - boxHeight) / 2, boxWidth, boxHeight);
        }

        public override Matrix GetScaleMatrix()
        {
            float scale = (float)Viewport.Width / VirtualWidth;
            return Matrix.CreateScale(scale, scale, 1f);
        }
    }
}
