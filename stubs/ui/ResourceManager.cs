// Stand-in for the porting framework's resource packs (bririlin.unity.ui: ResourceManager, Seb, Sound): the packs are absent, so blank placeholders.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace bririlin.unity.ui {
	// The pack format is unknown and the packs are not here: whatever Load is given, the manager holds
	// transparent 1x1 images, sprites that draw nothing and silent sounds, SIZE of each (the code's
	// largest index is 300-odd, the player faces in resHumanHead_).
	public class ResourceManager {
		const int SIZE = 512;
		static readonly Image blank_ = new Image(1, 1);

		public Image[] img;
		public Seb[] seb;
		public Sound[] sound;

		public ResourceManager() { Fill(); }
		public ResourceManager(object a, object b, object c, object d, object e, object f, object g) { Fill(); }

		public void Load(byte[] data, int mode) { Fill(); }
		public void Load(string name, int mode) { Fill(); }
		// Placeholders hold nothing to free.
		public void Dispose() { }

		void Fill() {
			img = new Image[SIZE];
			seb = new Seb[SIZE];
			sound = new Sound[SIZE];
			for (int i = 0; i < SIZE; i++) {
				img[i] = blank_;
				seb[i] = new Seb();
				sound[i] = new Sound();
			}
		}

		public void DrawSeb(Graphics g, int x, int y, int index, int frame) { seb[index].DrawFrame(g, x, y, img, frame, -1); }
	}

	// An animated sprite set. Each frame is a list of sprites {flags, image, sx, sy, w, h, ox, oy}.
	public class Seb {
		static Rectangle? clip_;

		readonly List<int[][]> frames_ = new List<int[][]>();
		int frame_;

		// A blank Seb: one frame without sprites.
		public Seb() { frames_.Add(new int[0][]); }

		public static void SetClip(int x, int y, int w, int h) { clip_ = new Rectangle(x, y, w, h); }
		public static void ClearClip() { clip_ = null; }

		public void Frame() { frame_ = (frame_ + 1) % frames_.Count; }
		public int GetMaxFrame() { return frames_.Count; }
		public IEnumerable<int[]> GetSprites(int frame) { return frame >= 0 && frame < frames_.Count ? frames_[frame] : new int[0][]; }
		// An absent sprite reads as an empty one.
		public int[] GetSprite(int frame, int index) {
			int[][] f = (int[][])GetSprites(frame);
			return index < f.Length ? f[index] : new int[8];
		}

		// x, y, w, h around the sprites of the current frame.
		public int[] GetBoundingRect() {
			int[][] f = (int[][])GetSprites(frame_);
			if (f.Length == 0) return new int[4];
			int x0 = int.MaxValue, y0 = int.MaxValue, x1 = int.MinValue, y1 = int.MinValue;
			foreach (int[] s in f) {
				x0 = Math.Min(x0, s[6]); y0 = Math.Min(y0, s[7]);
				x1 = Math.Max(x1, s[6] + s[4]); y1 = Math.Max(y1, s[7] + s[5]);
			}
			return new int[] { x0, y0, x1 - x0, y1 - y0 };
		}

		// Draws the current frame; index picks one sprite, -1 all.
		public void Draw(Graphics g, float x, float y, Image[] imgs, int index) { DrawFrame(g, x, y, imgs, frame_, index); }
		public void DrawFrame(Graphics g, float x, float y, Image[] imgs, int frame, int index) {
			int[][] f = (int[][])GetSprites(frame);
			if (clip_.HasValue) g.ClipRect(clip_.Value.X, clip_.Value.Y, clip_.Value.Width, clip_.Value.Height, true);
			for (int i = 0; i < f.Length; i++) {
				if (index >= 0 && i != index) continue;
				int[] s = f[i];
				g.DrawImage(imgs[s[1]], x + s[6], y + s[7], s[2], s[3], s[4], s[5]);
			}
			if (clip_.HasValue) g.PopClip();
		}
	}

	// A sound of a pack; silent here.
	public class Sound {
		// -1 loops forever.
		public void SetLoop(int loop) { }
		// 0 music, 1 effect.
		public void SetSoundType(int type) { }
	}

	// Silent: plays nothing; volume (0..255) and mute of each channel change nothing.
	public class SoundPlayer {
		static readonly SoundPlayer instance_ = new SoundPlayer();
		public static SoundPlayer GetInstance() { return instance_; }

		public void Play(Sound s) { }
		public void SetVolume(int channel, int volume) { }
		public void SetMute(int channel, bool mute) { }
	}
}
