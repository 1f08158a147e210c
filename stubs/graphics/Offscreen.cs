// Stand-in for the porting framework's Offscreen (bririlin.unity.graphics): an Image drawn through the owner's callbacks.
using bririlin.unity.ui;

namespace bririlin.unity.graphics {
	public delegate bool OffscreenRender(Graphics g, Offscreen offscreen);
	public delegate void OffscreenLayout(out int width, out int height, out Image.Format format, out Image.Filter filterMode);

	public class Offscreen {
		readonly OffscreenRender render_, staticRender_;
		readonly OffscreenLayout layout_;
		Image image_;
		Graphics g_;

		Offscreen(OffscreenRender render, OffscreenRender staticRender, OffscreenLayout layout) {
			render_ = render;
			staticRender_ = staticRender;
			layout_ = layout;
		}

		// The layout callback gives the size; staticRender draws once into a new image, render on every read of Image.
		public static Offscreen CreateOffscreen(OffscreenRender render, OffscreenRender staticRender, OffscreenLayout layout, int flags) {
			Offscreen o = new Offscreen(render, staticRender, layout);
			o.Layout();
			return o;
		}

		void Layout() {
			int w, h;
			Image.Format format;
			Image.Filter filter;
			layout_(out w, out h, out format, out filter);
			if (image_ != null && image_.GetWidth() == w && image_.GetHeight() == h) return;
			Dispose();
			image_ = new Image(w, h);
			g_ = new Graphics(image_);
			if (staticRender_ != null) staticRender_(g_, this);
		}

		public Image Image {
			get {
				Layout();
				render_(g_, this);
				g_.Flush();
				return image_;
			}
		}

		public void Dispose() {
			if (image_ == null) return;
			g_.Dispose();
			image_.Dispose();
			image_ = null;
		}
	}
}
