using Microsoft.Xna.Framework;
using MyCamera.ViewportAdapters;

namespace MyCamera
{
    /// <summary>
    /// A 2D camera over the adapter's virtual screen; zoom turns about its middle.
    /// </summary>
    public class Camera2D
    {
        private readonly BoxingViewportAdapter _viewportAdapter;

        public Camera2D(BoxingViewportAdapter viewportAdapter)
        {
            _viewportAdapter = viewportAdapter;
        }

        public float Zoom { get; set; }

        /// <summary>
        /// Virtual (world) units -> pixels of the device's viewport. The camera never moves, so
        /// the parallax factor changes nothing.
        /// </summary>
        public Matrix GetViewMatrix(Vector2 parallaxFactor)
        {
            Vector3 origin = new Vector3(_viewportAdapter.VirtualWidth / 2f, _viewportAdapter.VirtualHeight / 2f, 0f);
            return Matrix.CreateTranslation(-origin)
                * Matrix.CreateScale(Zoom, Zoom, 1f)
                * Matrix.CreateTranslation(origin)
                * _viewportAdapter.GetScaleMatrix();
        }

        /// <summary>
        /// Window pixels -> world units; the bars around the viewport are taken off first.
        /// </summary>
        public Vector2 ScreenToWorld(Vector2 screenPosition)
        {
            Vector2 viewportOffset = new Vector2(_viewportAdapter.Viewport.X, _viewportAdapter.Viewport.Y);
            return Vector2.Transform(screenPosition - viewportOffset, Matrix.Invert(GetViewMatrix(Vector2.One)));
        }
    }
}
