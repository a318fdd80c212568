using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace gioco_casa.Tests
{
    // Runs a Game1 one frame at a time, as its game loop does, holding keys down as a player would,
    // and keeps the picture each frame drew so that a test can tell which texture shows where.
    public class partita : DrawableGameComponent
    {
        /// <summary>
        /// Each texture is known by its top-left texel alone, so two names with the same first
        /// texel cannot be told apart; on a tie the earlier name wins.
        /// </summary>
        static readonly string[] nomi = { "menu", "guida", "sfondo", "vittoria", "sconfitta", "Goku1", "Gokuca", "Gokupu", "Gokucaduta", "ken1", "kencalcio", "kenpugno", "kencad" };
        public readonly Game1 gioco;
        readonly Color[] schermo = new Color[1050 * 800];

        public partita() : base(new Game1())
        {
            gioco = (Game1)Game;
            gioco.Components.Add(this);
            // This first frame runs Initialize and LoadContent, so Game1's fields and Content are
            // ready before a test reads them.
            gioco.RunOneFrame();
        }

        public void frame(params Keys[] premuti)
        {
            // The keys passed replace the whole held set, so any key left out counts as released
            // on this frame.
            var tasti = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            tasti.Clear();
            tasti.AddRange(premuti);
            // the time the test spent between two frames is not the game's: each call is one 60 Hz step
            gioco.ResetElapsedTime();
            gioco.RunOneFrame();
        }

        public T campo<T>(string nome)
        {
            return (T)typeof(Game1).GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gioco);
        }

        public override void Draw(GameTime gameTime)
        {
            // This is copied on every draw, and pixel and visto read the copy.
            GraphicsDevice.GetBackBufferData(schermo);
        }

        public Color pixel(int x, int y)
        {
            // The buffer is row-major at 1050 wide, so (80, 100) is index 105080. x must stay
            // within 0..1049, or the read lands on the next row.
            return schermo[y * 1050 + x];
        }

        // the texture whose flat colour, as drawn plain or with the fighters' Honeydew tint, is nearest the pixel
        public string visto(float x, float y)
        {
            Vector4 colore = pixel((int)x, (int)y).ToVector4();
            string trovato = null;
            float distanza = float.MaxValue;
            foreach (string nome in nomi)
            {
                Color[] texel = new Color[1];
                Game.Content.Load<Texture2D>(nome).GetData(0, new Rectangle(0, 0, 1, 1), texel, 0, 1);
                foreach (Color tinta in new[] { Color.White, Color.Honeydew })
                {
                    float d = Vector4.DistanceSquared(texel[0].ToVector4() * tinta.ToVector4(), colore);
                    if (d < distanza) { distanza = d; trovato = nome; }
                }
            }
            return trovato;
        }
    }
}
