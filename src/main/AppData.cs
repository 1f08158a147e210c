/*
 * Drawing and formatting helpers that paint panels, rounded and bevelled boxes, and sprite frames
 * from Seb objects, and draw numbers and money amounts as digit glyphs. Most drawing goes through
 * resCom2_, whose seb array supplies frames and whose img array supplies the images those frames
 * cut from. Numbers flow one way: CommaSeparate or CommaSeparate_en builds a grouped string, then
 * a Draw* method walks it, drawing each digit as frame ch - '0' and turning ',' and '.' into
 * separator glyphs over the next digit. sysSave_.ints[14] switches formatting between a
 * one-decimal-place style and plain grouping. The file also tests rectangles for overlap,
 * registers scroll touch areas with GameView, pushes forms, and queues effect records into
 * effect_.
 */
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;
using game;
using surface;
using form;
using java.lang;
using java.util;

namespace main
{
    public partial class AppData
    {
        /// <summary>
        /// Stretches resCom2_.img[28] across the full game width, from row oy - 1 to the bottom of
        /// the game area, in screen-absolute coordinates. The caller's origin is saved, zeroed for
        /// the draw and then put back, so later drawing keeps its translation.
        /// </summary>
        public void DrawWindow2(Graphics g, int GWidth, int GHeight, int GTop, int oy)
        {
            oy--;
            int ox = g.GetOriginX();
            int oy2 = g.GetOriginY();
            g.SetOrigin(0, 0);
            GameView gameView = GameView.GetInstance();
            Image image = resCom2_.img[28];
            // The source is the whole image and the target is game width by (game height - oy), so
            // the image is stretched to fit. For example, a 480x800 game with oy 100 gives oy 99
            // and a target 480 wide and 701 high.
            g.DrawScaledImage(image, 0, oy, gameView.GetGameWidth(), gameView.GetGameHeight() - oy, 0, 0, image.GetWidth(), image.GetHeight());
            g.SetOrigin(ox, oy2);
        }
        /// <summary>
        /// Width and height come from the corners before the Y shift, so adding VIEW_Y / 2 moves
        /// the box down without resizing it. Layers are drawn in order: light fill, darker outer
        /// edge, mid-tone inner edge, then four corner pieces.
        /// </summary>
        public void DrawBox(Graphics g, int BoxX1, int BoxY1, int BoxX2, int BoxY2)
        {
            int BoxW = BoxX2 - BoxX1;
            int BoxH = BoxY2 - BoxY1;
            BoxY1 += form.SoccerForm.VIEW_Y / 2;
            BoxY2 += form.SoccerForm.VIEW_Y / 2;
            g.SetColor(Graphics.GetColorOfRGB(247, 253, 247));
            g.FillRect(BoxX1, BoxY1, BoxW, BoxH);
            g.SetColor(Graphics.GetColorOfRGB(172, 202, 179));
            // For a 100x40 box, the outer edge is drawn as a 99x39 rectangle at the corner, and
            // the inner edge as 97x37 one pixel further in.
            g.DrawRect(BoxX1, BoxY1, BoxW - 1, BoxH - 1);
            g.SetColor(Graphics.GetColorOfRGB(222, 234, 225));
            g.DrawRect(BoxX1 + 1, BoxY1 + 1, BoxW - 2 - 1, BoxH - 2 - 1);
            // Frames 0 to 3 of seb[27] are placed at top-left, top-right, bottom-right and
            // bottom-left, anchored on the raw corner points.
            resCom2_.seb[27].DrawFrame(g, BoxX1, BoxY1, resCom2_.img, 0, -1);
            resCom2_.seb[27].DrawFrame(g, BoxX2, BoxY1, resCom2_.img, 1, -1);
            resCom2_.seb[27].DrawFrame(g, BoxX2, BoxY2, resCom2_.img, 2, -1);
            resCom2_.seb[27].DrawFrame(g, BoxX1, BoxY2, resCom2_.img, 3, -1);
        }
        /// <summary>
        /// Outlines a rectangle with rounded corners of radius r. Each straight edge stops r short
        /// of both ends, and a quarter arc in a 2r square closes each corner: 90–180 top-left,
        /// 180–270 bottom-left, 0–90 top-right, 270–360 bottom-right. Expects 2r to be no more than
        /// w and h, so the edge segments have non-negative length.
        /// </summary>
        public void DrawArcRect(Graphics g, int x, int y, int w, int h, int r)
        {
            g.DrawLine(x, y + r, x, y + h - r);
            g.DrawLine(x + w, y + r, x + w, y + h - r);
            g.DrawLine(x + r, y, x + w - r, y);
            g.DrawLine(x + r, y + h, x + w - r, y + h);
            g.DrawArc(x, y, r * 2, r * 2, 90, 90);
            g.DrawArc(x, y + h - r * 2, r * 2, r * 2, 180, 90);
            g.DrawArc(x + w - r * 2, y, r * 2, r * 2, 0, 90);
            g.DrawArc(x + w - r * 2, y + h - r * 2, r * 2, r * 2, 270, 90);
        }
        /// <summary>
        /// Fills the same rounded shape as DrawArcRect using five non-overlapping rectangles (left
        /// and right strips r wide, top and bottom strips r high, and the centre) plus four quarter
        /// pies. For w 20, h 10, r 3, the centre is 14x4 at (x+3, y+3) and each side strip is 3x4.
        /// </summary>
        public void FillArcRect(Graphics g, int x, int y, int w, int h, int r)
        {
            int r2 = r << 1;
            g.FillRect(x, y + r, r, h - r2);
            g.FillRect(x + w - r, y + r, r, h - r2);
            g.FillRect(x + r, y, w - r2, r);
            g.FillRect(x + r, y + h - r, w - r2, r);
            g.FillRect(x + r, y + r, w - r2, h - r2);
            g.FillArc(x, y, r * 2, r * 2, 90, 90);
            g.FillArc(x, y + h - r * 2, r * 2, r * 2, 180, 90);
            g.FillArc(x + w - r * 2, y, r * 2, r * 2, 0, 90);
            g.FillArc(x + w - r * 2, y + h - r * 2, r * 2, r * 2, 270, 90);
        }
        /// <summary>
        /// Fills with the first colour, inset by one pixel on every side, then draws the outline
        /// with the second colour on top. The Graphics colour is left set to the outline colour
        /// afterwards.
        /// </summary>
        public void DrawFillArcRect(Graphics g, int x, int y, int w, int h, int r, int r0, int g0, int b0, int r1, int g1, int b1)
        {
            g.SetColor(Graphics.GetColorOfRGB(r0, g0, b0));
            FillArcRect(g, x + 1, y + 1, w - 2, h - 2, r);
            g.SetColor(Graphics.GetColorOfRGB(r1, g1, b1));
            DrawArcRect(g, x, y, w - 1, h - 1, r);
        }
        /// <summary>
        /// colors holds at least four RGB triples: [0] the outer frame, [1] the inner fill, [2] the
        /// top and left inner edge, and [3] the bottom and right inner edge. The layers are the
        /// outer rectangle at full size, a one-pixel ring inset by 1, then the fill inset by 2.
        /// With width 10, the frame covers x..x+9, the ring x+1..x+8, and the fill starts at x+2
        /// and is 6 wide.
        /// </summary>
        public void Draw3DBox(Graphics g, int offset_x, int offset_y, int width, int height, int[][] colors)
        {
            int x = offset_x;
            int y = offset_y;
            int w = width;
            int h = height;
            g.SetColor(Graphics.GetColorOfRGB(colors[0][0], colors[0][1], colors[0][2]));
            g.DrawRect(x, y, w - 1, h - 1);
            int x_3 = offset_x + 1;
            int y_3 = offset_y + 1;
            int w_3 = width - 2;
            int h_3 = height - 2;
            g.SetColor(Graphics.GetColorOfRGB(colors[2][0], colors[2][1], colors[2][2]));
            g.DrawLine(x_3, y_3, x_3 + w_3 - 1, y_3);
            // The left edge starts one row below the top edge and ends above the bottom edge, so
            // corner pixels keep the colour of the horizontal lines.
            g.DrawLine(x_3, y_3 + 1, x_3, y_3 + h_3 - 2);
            g.SetColor(Graphics.GetColorOfRGB(colors[3][0], colors[3][1], colors[3][2]));
            g.DrawLine(x_3, y_3 + h_3 - 1, x_3 + w_3 - 1, y_3 + h_3 - 1);
            g.DrawLine(x_3 + w_3 - 1, y_3 + 1, x_3 + w_3 - 1, y_3 + h_3 - 2);
            int x_2 = offset_x + 2;
            int y_2 = offset_y + 2;
            int w_2 = width - 4;
            int h_2 = height - 4;
            g.SetColor(Graphics.GetColorOfRGB(colors[1][0], colors[1][1], colors[1][2]));
            g.FillRect(x_2, y_2, w_2, h_2);
        }

        /// <summary>
        /// Reference comparison against FormManager's current top form.
        /// </summary>
        public bool IsTopForm(FormBase formBase)
        {
            FormManager manager = FormManager.GetInstance();
            return formBase == manager.GetTopForm();
        }

        /// <summary>
        /// -1 for both limits makes each sprite use its own width and height.
        /// </summary>
        public int DrawSeb(Graphics g, int x, int y, Seb seb, Image[] imgs, int frame, int w1000, int h1000)
        {
            return DrawSeb(g, x, y, seb, imgs, frame, w1000, h1000, -1, -1);
        }

        /// <summary>
        /// Draws every sprite of a frame with its width and height reduced to w1000/EVA_MAX and
        /// h1000/EVA_MAX, and returns the rightmost x any sprite reached. Sprite entries are read
        /// as [1] image index, [2],[3] source position, [4],[5] size and [6],[7] offset from (x,
        /// y). Both factors are clamped to 0..EVA_MAX, so a sprite is never drawn larger than its
        /// base size.
        /// </summary>
        public int DrawSeb(Graphics g, int x, int y, Seb seb, Image[] imgs, int frame, int w1000, int h1000, int maxWidth, int maxHeight)
        {
            int max_x = x;
            w1000 = Clamp(w1000, 0, EVA_MAX);
            h1000 = Clamp(h1000, 0, EVA_MAX);
            // A zero factor, including a negative one clamped to zero, draws nothing and returns x
            // unchanged.
            if (w1000 <= 0 || h1000 <= 0)
            {
                return max_x;
            }
            foreach (int[] sprite in seb.GetSprites(frame))
            {
                // A limit of -1 means the sprite's own size. Any other value replaces that size as
                // the base that the factor is applied to.
                int w1 = maxWidth;
                int h1 = maxHeight;
                if (w1 == -1)
                {
                    w1 = sprite[4];
                }
                if (h1 == -1)
                {
                    h1 = sprite[5];
                }
                Image img = imgs[sprite[1]];
                g.DrawImage(img, (float)(x + sprite[6]), (float)(y + sprite[7]), (int)(sprite[2]), (int)(sprite[3]), w1 * w1000 / EVA_MAX, h1 * h1000 / EVA_MAX);
                // Multiplying before dividing keeps integer precision. For example, a sprite 40
                // wide at offset 5 with x = 100 and w1000 at half of EVA_MAX ends at 100 + 5 + 20
                // = 125.
                int temp_x = x + sprite[6] + w1 * w1000 / EVA_MAX;
                if (max_x < temp_x)
                {
                    max_x = temp_x;
                }
            }
            return max_x;
        }


        /// <summary>
        /// Picks a cell from a horizontal strip by moving the source x right by ucnt sprite widths.
        /// A sprite at source x 0 that is 16 wide, with ucnt 3, reads from source x 48.
        /// </summary>
        public void DrawSeb(Graphics g, int x, int y, Seb seb, Image[] imgs, int frame, int ucnt)
        {
            foreach (int[] sprite in seb.GetSprites(frame))
            {
                Image img = imgs[sprite[1]];
                if (sprite[2] + ucnt * sprite[4] + sprite[4] < img.GetWidth())
                {
                    g.DrawImage(img, (float)(x + sprite[6]), (float)(y + sprite[7]), (int)(sprite[2]) + ucnt * (int)(sprite[4]), (int)(sprite[3]), (int)(sprite[4]), (int)(sprite[5]));
                }
                else
                {
                    g.DrawImage(img, (float)(x + sprite[6]), (float)(y + sprite[7]), (int)(sprite[2]) + ucnt * (int)(sprite[4]), (int)(sprite[3]), (int)(sprite[4]), (int)(sprite[5]));
                }
            }
        }

        /// <summary>
        /// Vertical counterpart of the ucnt overload: the source y moves down by vcnt sprite
        /// heights, and the source x is unchanged.
        /// </summary>
        public void DrawSebV(Graphics g, int x, int y, Seb seb, Image[] imgs, int frame, int vcnt)
        {
            foreach (int[] sprite in seb.GetSprites(frame))
            {
                Image img = imgs[sprite[1]];
                if (sprite[3] + vcnt * sprite[5] + sprite[5] < img.GetHeight())
                {
                    g.DrawImage(img, (float)(x + sprite[6]), (float)(y + sprite[7]), (int)(sprite[2]), (int)(sprite[3]) + vcnt * (int)(sprite[5]), (int)(sprite[4]), (int)(sprite[5]));
                }
                else
                {
                    g.DrawImage(img, (float)(x + sprite[6]), (float)(y + sprite[7]), (int)(sprite[2]), (int)(sprite[3]) + vcnt * (int)(sprite[5]), (int)(sprite[4]), (int)(sprite[5]));
                }
            }
        }

        /// <summary>
        /// Draws every sprite from the single given image, ignoring which image each sprite names.
        /// Sprites whose image index is negative are still skipped.
        /// </summary>
        public void DrawSeb(Graphics g, int x, int y, Seb seb, Image img, int frame)
        {
            foreach (int[] sprite in seb.GetSprites(frame))
            {
                if (sprite[1] < 0)
                {
                    continue;
                }
                g.DrawImage(img, (float)(x + sprite[6]), (float)(y + sprite[7]), (int)(sprite[2]), (int)(sprite[3]), (int)(sprite[4]), (int)(sprite[5]));
            }
        }

        /// <summary>
        /// Mirrors placement about x: the left edge becomes x - offset - width. The call passes the
        /// same source region as the unmirrored draw. A sprite with offset 10 and width 20 at x =
        /// 100 covers 70..90 instead of 110..130.
        /// </summary>
        public void DrawSebReverse(Graphics g, int x, int y, Seb seb, int frame, Image[] imgs)
        {
            foreach (int[] sprite in seb.GetSprites(frame))
            {
                if (sprite[1] < 0)
                {
                    continue;
                }
                g.DrawImage(imgs[sprite[1]], (float)(x - sprite[6] - sprite[4]), (float)(y + sprite[7]), (int)(sprite[2]), (int)(sprite[3]), (int)(sprite[4]), (int)(sprite[5]));
            }
        }

        /// <summary>
        /// Strict comparisons, so a point on any edge counts as outside. With left 0 and right 10,
        /// x = 0 and x = 10 fail, and x = 5 passes.
        /// </summary>
        public static bool ColRect(int x, int y, int left, int top, int right, int bottom)
        {
            return left < x && x < right && top < y && y < bottom;
        }

        /// <summary>
        /// Rectangles are given by their edges. They count as overlapping unless one lies wholly
        /// past the other on some axis. Touching edges count as overlap: right1 = 10 with left2 =
        /// 10 returns true.
        /// </summary>
        public static bool ColRect(int left1, int top1, int right1, int bottom1, int left2, int top2, int right2, int bottom2)
        {
            if (right1 < left2 || bottom1 < top2 || left1 > right2 || top1 > bottom2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same inclusive rule as the int version, one axis per test. A NaN coordinate makes every
        /// comparison false, so it never rejects and the method returns true.
        /// </summary>
        public static bool ColRect(float left1, float top1, float right1, float bottom1, float left2, float top2, float right2, float bottom2)
        {
            if (right1 < left2)
            {
                return false;
            }
            if (bottom1 < top2)
            {
                return false;
            }
            if (left1 > right2)
            {
                return false;
            }
            if (top1 > bottom2)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds the result right to left from the decimal digits, putting a comma before every
        /// completed group of three. For -1234567 the digits give "1,234,567", then the sign is
        /// prefixed. 0 gives "0".
        /// </summary>
        public static string CommaSeparate(long value)
        {
            bool minus = value < 0;
            if (minus)
            {
                value = -value;
            }
            string sValue = string.Empty + value;
            string result = string.Empty;
            int count = 0;
            for (int i = StringEx.Length(sValue) - 1; i >= 0; i--)
            {
                if (count > 0 && count % 3 == 0)
                {
                    result = ',' + result;
                }
                result = StringEx.CharAt(sValue, i) + result;
                count++;
            }
            if (minus)
            {
                result = "-" + result;
            }
            return result;
        }
        /// <summary>
        /// Three formats. When sysSave_.ints[14] is 1, the last digit becomes a single decimal
        /// place. Otherwise, in English, the value is multiplied by ten before plain grouping.
        /// Otherwise it groups like CommaSeparate.
        /// </summary>
        public static string CommaSeparate_en(long value)
        {
            bool flag = GetInstance().sysSave_.ints[14] == 1;
            bool minus = value < 0;
            if (minus)
            {
                value = -value;
            }
            string sValue = string.Empty + value;
            string result = string.Empty;
            int count = 0;
            if (flag)
            {
                for (int i = StringEx.Length(sValue) - 1; i >= 0; i--)
                {
                    // Walking from the right, the point goes before the second-to-last digit, and
                    // commas come after every three integer digits. For 123456 this gives 6, 5.6,
                    // 45.6, 345.6, 2,345.6, then 12,345.6. A single digit such as 5 stays "5", and
                    // 12 gives "1.2".
                    if ((count == 1))
                    {
                        result = "." + result;
                    }
                    if (count > 1 && (count - 1) % 3 == 0)
                    {
                        result = ',' + result;
                    }
                    result = StringEx.CharAt(sValue, i) + result;
                    count++;
                }
            }
            else if (Language.English())
            {
                // Adds a trailing zero digit before grouping, so 1234 becomes "12,340".
                value = 0 + value * 10L;
                sValue = string.Empty + value;
                for (int i = StringEx.Length(sValue) - 1; i >= 0; i--)
                {
                    if (count > 0 && count % 3 == 0)
                    {
                        result = ',' + result;
                    }
                    result = StringEx.CharAt(sValue, i) + result;
                    count++;
                }
            }
            else
            {
                for (int i = StringEx.Length(sValue) - 1; i >= 0; i--)
                {
                    if (count > 0 && count % 3 == 0)
                    {
                        result = ',' + result;
                    }
                    result = StringEx.CharAt(sValue, i) + result;
                    count++;
                }
            }
            if (minus)
            {
                result = "-" + result;
            }
            return result;
        }
        /// <summary>
        /// Returns the shared tmpInt4_ array: the bounding rectangle's first two entries are
        /// shifted by (x, y), and the last two are copied as sizes. Every call overwrites the same
        /// array, so callers must copy the values before calling again.
        /// </summary>
        public int[] GetBRectSeb(Seb seb, int x, int y, int frame)
        {
            int[] brect = seb.GetBoundingRect();
            this.tmpInt4_[0] = x + brect[0];
            this.tmpInt4_[1] = y + brect[1];
            this.tmpInt4_[2] = brect[2];
            this.tmpInt4_[3] = brect[3];
            return this.tmpInt4_;
        }
        /// <summary>
        /// Does not paint a bar. It registers touch area 12 with GameView, one pixel narrower than
        /// w, with a range of maximum + 1 and a page of largeChange. maximum is raised to at least
        /// largeChange - 1, so the range never falls below the page: maximum 3 with largeChange 10
        /// gives a range of 10.
        /// </summary>
        public void DrawVerticalScroll2(global::bririlin.unity.ui.Graphics g, int x, int y, int w, int h, int value, int maximum, int largeChange)
        {
            if (maximum < largeChange - 1)
            {
                maximum = largeChange - 1;
            }
            surface.GameView.AddTouch(g, 12, x, y, w - 1, h, 262144, bririlin.unity.surface.TouchOption.Create(maximum + 1, largeChange, 131072));
        }
        /// <summary>
        /// Same as DrawVerticalScroll2, except it uses touch id 22, passes maximum itself as the
        /// range, and passes a different option value.
        /// </summary>
        public void DrawVerticalScroll3(global::bririlin.unity.ui.Graphics g, int x, int y, int w, int h, int value, int maximum, int largeChange)
        {
            if (maximum < largeChange - 1)
            {
                maximum = largeChange - 1;
            }
            surface.GameView.AddTouch(g, 22, x, y, w - 1, h, 262144, bririlin.unity.surface.TouchOption.Create(maximum, largeChange, 131072 + 720896));
        }

        /// <summary>
        /// Defaults: padding 0 and anchor 1, which selects neither centring nor right alignment, so
        /// x is the left edge.
        /// </summary>
        public void DrawNumImage(Graphics g, int seb, string header, long value, string footer, int x, int y)
        {
            DrawNumImage(g,seb,header,value,footer,x,y,0,1);
        }
        public void DrawNumImage(Graphics g, int seb, string header, long value, string footer, int x, int y, int padding)
        {
            DrawNumImage(g,seb,header,value,footer,x,y,padding,1);
        }

        public void DrawNumImage(Graphics g, int seb, long value, int x, int y, int padding, int anchor)
        {
            DrawNumImage(g,seb,string.Empty,value,string.Empty,x,y,padding,anchor);
        }

        public void DrawNumImage(Graphics g, int seb, long value, int x, int y)
        {
            DrawNumImage(g,seb,string.Empty,value,string.Empty,x,y,0,1);
        }

        /// <summary>
        /// Glyph width comes from sprite 0 of frame 0. The loop counts digits into size and leaves
        /// digitBase at 10^(size-1); for 4052, size is 4 and digitBase 1000. The total width is
        /// (size + header length + footer length) × (w + padding) − padding. Anchor flag 2 centres
        /// on x and flag 4 right-aligns. Header and footer characters use frame ch - '0', and a
        /// space only advances x.
        /// </summary>
        public void DrawNumImage(Graphics g, int seb, string header, long value, string footer, int x, int y, int padding, int anchor)
        {
            ResourceManager res = (ResourceManager)(this.resCom2_);
            int w = res.seb[seb].GetSprite(0, 0)[4];
            long size = 1;
            long digitBase = 1;
            long tmp = value;
            while (tmp / 10 > 0)
            {
                tmp /= 10;
                digitBase *= 10;
                size++;
            }
            long max = size + StringEx.Length(header) + StringEx.Length(footer);
            max = max * (w + padding) - padding;
            if (BitUtil.Check(anchor, 2))
            {
                x -= (int)(max / 2);
            }
            else if (BitUtil.Check(anchor, 4))
            {
                x -= (int)(max);
            }
            for (int i = 0; i < StringEx.Length(header); i++)
            {
                char ch = StringEx.CharAt(header, i);
                if (ch != ' ')
                {
                    res.seb[seb].DrawFrame(g, x, y, res.img, ch - '0', -1);
                }
                x += w + padding;
            }
            tmp = value;
            // Each pass draws the leading digit and drops it. For 4052: 4052/1000 = 4, 52/100 = 0,
            // 52/10 = 5, then 2/1 = 2.
            for (int i = 0; i < size; i++)
            {
                res.seb[seb].DrawFrame(g, x, y, res.img, (int)(tmp / digitBase), -1);
                tmp = tmp % digitBase;
                digitBase /= 10;
                x += w + padding;
            }
            for (int i = 0; i < StringEx.Length(footer); i++)
            {
                char ch = StringEx.CharAt(footer, i);
                if (ch != ' ')
                {
                    res.seb[seb].DrawFrame(g, x, y, res.img, ch - '0', -1);
                }
                x += w + padding;
            }
        }

        /// <summary>
        /// Glyph advance is a fixed 8 + padding, whatever the sprite width. The anchoring width
        /// counts digits only, because commas take no advance. Unlike DrawNumImage, anchor must
        /// equal 2 or 4 exactly.
        /// </summary>
        public void DrawNumImageComma(Graphics g, int seb, long in_value, int x, int y, int padding, int comma_padding, int anchor)
        {
            string str = CommaSeparate(in_value);
            int max = 0;
            max += StringEx.Length(JString.ValueOf(in_value)) * (8 + padding) - padding;
            if (anchor == 2)
            {
                x -= max / 2;
            }
            else if (anchor == 4)
            {
                x -= max;
            }
            bool add_x = false;
            for (int i = 0; i < StringEx.Length(str); i++)
            {
                char ch = StringEx.CharAt(str, i);
                if (ch == ',')
                {
                    add_x = true;
                    continue;
                }
                // ch - '0' maps digit characters to frames 0 to 9.
                this.resCom2_.seb[seb].DrawFrame(g, x, y, this.resCom2_.img, ch - '0', -1);
                if (add_x)
                {
                    // A comma is drawn as frame 10 just after the digit that follows it, 2 pixels
                    // left of that digit, so it sits in the gap before it.
                    this.resCom2_.seb[seb].DrawFrame(g, x - 2, y, this.resCom2_.img, 10, -1);
                    add_x = false;
                }
                x += 8 + padding;
            }
        }

        /// <summary>
        /// Like DrawNumImageComma, but the string comes from CommaSeparate_en and may contain '.'.
        /// A pending comma or point becomes frame 10 at x - 2 over the next digit, and the comma
        /// wins if both are pending.
        /// </summary>
        public void DrawNumImageComma_en(Graphics g, int seb, long in_value, int x, int y, int padding, int comma_padding, int anchor)
        {
            string str = CommaSeparate_en(in_value);
            int max = 0;
            max += StringEx.Length(JString.ValueOf(in_value)) * (8 + padding) - padding;
            if (anchor == 2)
            {
                x -= max / 2;
            }
            else if (anchor == 4)
            {
                x -= max;
            }
            bool add_x = false;
            bool f_flag = false;
            for (int i = 0; i < StringEx.Length(str); i++)
            {
                char ch = StringEx.CharAt(str, i);
                if (ch == ',')
                {
                    add_x = true;
                    continue;
                }
                if (ch == '.')
                {
                    f_flag = true;
                    continue;
                }
                this.resCom2_.seb[seb].DrawFrame(g, x, y, this.resCom2_.img, ch - '0', -1);
                if (add_x)
                {
                    this.resCom2_.seb[seb].DrawFrame(g, x - 2, y, this.resCom2_.img, 10, -1);
                    add_x = false;
                }
                else if (f_flag)
                {
                    this.resCom2_.seb[seb].DrawFrame(g, x - 2, y, this.resCom2_.img, 10, -1);
                    f_flag = false;
                }
                x += 8 + padding;
            }
        }

        /// <summary>
        /// Draws with the suffix mark enabled.
        /// </summary>
        public void DrawMoney(Graphics g, int seb, long in_value, int x, int y, int padding, int comma_padding, int anchor)
        {
            this.DrawMoney(g, seb, in_value, x, y, padding, comma_padding, anchor, true);
        }


        /// <summary>
        /// With the other-language setting, the value is multiplied by ten, x shifts 8 left, no
        /// prefix is drawn, and an image suffix replaces the frame 12 mark. Otherwise a prefix
        /// (frame 11 when sysSave_.ints[14] is 1, else 17) precedes the digits. Without kmark, the
        /// string is plain grouping, of the value times 100 when the flag is off. For 12345 with
        /// the flag on and kmark set: prefix 11, then "1,234.5", then frame 12.
        /// </summary>
        public void DrawMoney(Graphics g, int seb, long in_value, int x, int y, int padding, int comma_padding, int anchor, bool kmark)
        {
            bool english = false;
            if (IsLanguageOther())
            {
                english = true;
                in_value *= 10L;
                x -= 8;
            }
            string str = CommaSeparate_en(in_value);

            bool flag = GetInstance().sysSave_.ints[14] == 1;
            if (!kmark)
            {
                str = CommaSeparate(in_value);
                if (!flag)
                {
                    str = CommaSeparate(in_value * 100);
                }
            }
            if (english)
            {
                // in_value is already multiplied by ten here. With kmark, 123 gives "1,230";
                // without kmark, 1230 / 100 truncates to 12.
                str = CommaSeparate(!kmark ? in_value / 100 : in_value);
                kmark = false;
            }
            int max = 0;
            // The width uses the digit count of in_value, not of the formatted string, plus a
            // fixed 17 pixels. 8 more is added when the flag is off, and 7 is taken away when
            // kmark is off, including when other-language cleared it.
            max += StringEx.Length(JString.ValueOf(in_value)) * (8 + padding) - padding + (8 + 8 + 1);
            if (!flag)
            {
                max += 8;
            }
            if (!kmark)
            {
                max -= 7;
            }
            if (anchor == 2)
            {
                x -= max / 2;
            }
            else if (anchor == 4)
            {
                x -= max;
            }
            if (!english)
            {
                if (flag)
                {
                    this.resCom2_.seb[seb].DrawFrame(g, x, y, this.resCom2_.img, 11, -1);
                }
                else
                {
                    this.resCom2_.seb[seb].DrawFrame(g, x, y, this.resCom2_.img, 17, -1);
                }
            }
            // Skips the prefix slot whether or not a prefix was drawn.
            x += 8 + 2 + padding;
            bool add_x = false;
            bool f_flag = false;
            for (int i = 0; i < StringEx.Length(str); i++)
            {
                char ch = StringEx.CharAt(str, i);
                if (ch == ',')
                {
                    add_x = true;
                    continue;
                }
                if (ch == '.')
                {
                    f_flag = true;
                    continue;
                }
                // A comma widens the gap by comma_padding, while a point widens it by only 1 and
                // is drawn as frame 19, one pixel lower.
                if (add_x)
                {
                    x += comma_padding;
                }
                if (f_flag)
                {
                    x += 1;
                }
                this.resCom2_.seb[seb].DrawFrame(g, x, y, this.resCom2_.img, ch - '0', -1);
                if (add_x)
                {
                    this.resCom2_.seb[seb].DrawFrame(g, x - 2, y, this.resCom2_.img, 10, -1);
                    add_x = false;
                }
                else if (f_flag)
                {
                    this.resCom2_.seb[seb].DrawFrame(g, x - 2, y + 1, this.resCom2_.img, 19, -1);
                    f_flag = false;
                }
                x += 8 + padding;
            }
            if (kmark)
            {
                this.resCom2_.seb[seb].DrawFrame(g, x, y, this.resCom2_.img, 12, -1);
            }
            if (english)
            {
                // Draws the 9x10 region at (37, 54) of the save/load image right after the last
                // digit.
                g.DrawImage(resCom2_.img[RESCOM2_IMG_SAVELOAD], x, y, 37, 54, 9, 10);
            }
        }

        /// <summary>
        /// No prefix. With the other-language setting, the value is multiplied by ten, x shifts 8
        /// right, plain grouping is used, and the frame 12 suffix is skipped. Here a point is
        /// treated like a comma: comma_padding extra space and frame 10. The width adds a fixed 7.
        /// </summary>
        public void DrawMoney2(Graphics g, int seb, long in_value, int x, int y, int padding, int comma_padding, int anchor)
        {
            bool english = false;
            if (IsLanguageOther())
            {
                english = true;
                in_value *= 10L;
                x += 8;
            }
            string str = CommaSeparate_en(in_value);
            if (english)
            {
                str = CommaSeparate(in_value);
            }
            int max = 0;
            max += StringEx.Length(JString.ValueOf(in_value)) * (8 + padding) - padding + (8 - 1);
            if (anchor == 2)
            {
                x -= max / 2;
            }
            else if (anchor == 4)
            {
                x -= max;
            }
            bool add_x = false;
            bool f_flag = false;
            for (int i = 0; i < StringEx.Length(str); i++)
            {
                char ch = StringEx.CharAt(str, i);
                if (ch == ',')
                {
                    add_x = true;
                    continue;
                }
                if (ch == '.')
                {
                    f_flag = true;
                    continue;
                }
                if (add_x)
                {
                    x += comma_padding;
                }
                if (f_flag)
                {
                    x += comma_padding;
                }
                this.resCom2_.seb[seb].DrawFrame(g, x, y, this.resCom2_.img, ch - '0', -1);
                if (add_x)
                {
                    this.resCom2_.seb[seb].DrawFrame(g, x - 2, y, this.resCom2_.img, 10, -1);
                    add_x = false;
                }
                else if (f_flag)
                {
                    this.resCom2_.seb[seb].DrawFrame(g, x - 2, y, this.resCom2_.img, 10, -1);
                    f_flag = false;
                }
                x += 8 + padding;
            }
            if (english)
            {
                return;
            }
            this.resCom2_.seb[seb].DrawFrame(g, x, y, this.resCom2_.img, 12, -1);
        }

        /// <summary>
        /// Always uses CommaSeparate_en with no prefix. Points get 1 extra pixel and frame 19 one
        /// row lower, as in DrawMoney, and frame 12 always follows. The width adds 7, plus 8 more
        /// when sysSave_.ints[14] is not 1.
        /// </summary>
        public void DrawMoney3(Graphics g, int seb, long in_value, int x, int y, int padding, int comma_padding, int anchor)
        {
            string str = CommaSeparate_en(in_value);

            bool flag = GetInstance().sysSave_.ints[14] == 1;

            int max = 0;
            max += StringEx.Length(JString.ValueOf(in_value)) * (8 + padding) - padding + (8 - 1);
            if (!flag)
            {
                max += 8;
            }
            if (anchor == 2)
            {
                x -= max / 2;
            }
            else if (anchor == 4)
            {
                x -= max;
            }
            bool add_x = false;
            bool f_flag = false;
            for (int i = 0; i < StringEx.Length(str); i++)
            {
                char ch = StringEx.CharAt(str, i);
                if (ch == ',')
                {
                    add_x = true;
                    continue;
                }
                if (ch == '.')
                {
                    f_flag = true;
                    continue;
                }
                if (add_x)
                {
                    x += comma_padding;
                }
                if (f_flag)
                {
                    x += 1;
                }
                this.resCom2_.seb[seb].DrawFrame(g, x, y, this.resCom2_.img, ch - '0', -1);
                if (add_x)
                {
                    this.resCom2_.seb[seb].DrawFrame(g, x - 2, y, this.resCom2_.img, 10, -1);
                    add_x = false;
                }
                else if (f_flag)
                {
                    this.resCom2_.seb[seb].DrawFrame(g, x - 2, y + 1, this.resCom2_.img, 19, -1);
                    f_flag = false;
                }
                x += 8 + padding;
            }
            this.resCom2_.seb[seb].DrawFrame(g, x, y, this.resCom2_.img, 12, -1);
        }

        /// <summary>
        /// Digits only, with no prefix or suffix. Both separators add comma_padding and draw frame
        /// 10, and the anchoring width counts the digits of in_value alone.
        /// </summary>
        public void DrawMoney4(Graphics g, int seb, long in_value, int x, int y, int padding, int comma_padding, int anchor)
        {
            string str = CommaSeparate_en(in_value);
            int max = 0;
            max += StringEx.Length(JString.ValueOf(in_value)) * (8 + padding) - padding;
            if (anchor == 2)
            {
                x -= max / 2;
            }
            else if (anchor == 4)
            {
                x -= max;
            }
            bool add_x = false;
            bool f_flag = false;
            for (int i = 0; i < StringEx.Length(str); i++)
            {
                char ch = StringEx.CharAt(str, i);
                if (ch == ',')
                {
                    add_x = true;
                    continue;
                }
                if (ch == '.')
                {
                    f_flag = true;
                    continue;
                }
                if (add_x)
                {
                    x += comma_padding;
                }
                if (f_flag)
                {
                    x += comma_padding;
                }
                this.resCom2_.seb[seb].DrawFrame(g, x, y, this.resCom2_.img, ch - '0', -1);
                if (add_x)
                {
                    this.resCom2_.seb[seb].DrawFrame(g, x - 2, y, this.resCom2_.img, 10, -1);
                    add_x = false;
                }
                else if (f_flag)
                {
                    this.resCom2_.seb[seb].DrawFrame(g, x - 2, y, this.resCom2_.img, 10, -1);
                    f_flag = false;
                }
                x += 8 + padding;
            }
        }

        /// <summary>
        /// Pushes form above whatever FormManager reports as current, and returns the manager's
        /// result.
        /// </summary>
        public bool Push(FormBase form)
        {
            FormManager manager = global::form.FormManager.GetInstance();
            return manager.Push(manager.GetCurrentForm(), form);
        }
        /// <summary>
        /// Effect records are int arrays with the type code in [0] and a counter in [1] that starts
        /// at 0. Types 0 (shoot) and 1 (charge) store only the position in [2] and [3].
        /// </summary>
        public void AddEffectShoot(int sx, int sy)
        {
            effect_.AddElement(new int[]{0, 0, sx, sy});
        }
        public void AddEffectCharge(int sx, int sy)
        {
            effect_.AddElement(new int[]{1, 0, sx, sy});
        }
        /// <summary>
        /// Type 2 stores the player id, t_index, and a vertical velocity and acceleration. GameUtil
        /// derives these from the rise (EFF_TUP_DY[1] - EFF_TUP_DY[0]) scaled by EVA_MAX over
        /// EFF_TUP_TIME[0].
        /// </summary>
        public void AddEffectTUp(int TAreaCoatNo, int pId, int t_index)
        {
            int vy = (int)GameUtil.SetVStop((EFF_TUP_DY[1] - EFF_TUP_DY[0]) * EVA_MAX, EFF_TUP_TIME[0]);
            int ay = (int)GameUtil.SetAStop((EFF_TUP_DY[1] - EFF_TUP_DY[0]) * EVA_MAX, EFF_TUP_TIME[0]);
            effect_.AddElement(new int[]{2, 0, pId, t_index, vy, ay});
        }
        /// <summary>
        /// Type 3 starts its counter at -wait rather than 0, so it begins that many steps below the
        /// others.
        /// </summary>
        public void AddEffectLvUp(int wait, int pId)
        {
            effect_.AddElement(new int[]{3, -wait, pId});
        }
        /// <summary>
        /// Type 4 stores the player id and value, then velocity and acceleration from the EXPUP
        /// rise and time, computed the same way as the TUp effect.
        /// </summary>
        public void AddEffectExpUp(int pId, int value)
        {
            int vy = (int)GameUtil.SetVStop((EFF_EXPUP_DY[1] - EFF_EXPUP_DY[0]) * EVA_MAX, EFF_EXPUP_TIME[0]);
            int ay = (int)GameUtil.SetAStop((EFF_EXPUP_DY[1] - EFF_EXPUP_DY[0]) * EVA_MAX, EFF_EXPUP_TIME[0]);
            effect_.AddElement(new int[]{4, 0, pId, value, vy, ay});
        }
        /// <summary>
        /// Type 5 stores the position, rId and value, followed by velocity and acceleration from
        /// the RPUP constants.
        /// </summary>
        public void AddEffectRpUp(int sx, int sy, int rId, int value)
        {
            int vy = (int)GameUtil.SetVStop((EFF_RPUP_DY[1] - EFF_RPUP_DY[0]) * EVA_MAX, EFF_RPUP_TIME[0]);
            int ay = (int)GameUtil.SetAStop((EFF_RPUP_DY[1] - EFF_RPUP_DY[0]) * EVA_MAX, EFF_RPUP_TIME[0]);
            effect_.AddElement(new int[]{5, 0, sx, sy, rId, value, vy, ay});
        }
        /// <summary>
        /// Type 6 stores the position and amount, followed by velocity and acceleration from the
        /// MONEYUP constants.
        /// </summary>
        public void AddEffectMoneyUp(int sx, int sy, int value)
        {
            int vy = (int)GameUtil.SetVStop((EFF_MONEYUP_DY[1] - EFF_MONEYUP_DY[0]) * EVA_MAX, EFF_MONEYUP_TIME[0]);
            int ay = (int)GameUtil.SetAStop((EFF_MONEYUP_DY[1] - EFF_MONEYUP_DY[0]) * EVA_MAX, EFF_MONEYUP_TIME[0]);
            effect_.AddElement(new int[]{6, 0, sx, sy, value, vy, ay});
        }
    }
}
