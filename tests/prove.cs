/*
 * Tests that drive a Game1 through partita one 60 Hz frame at a time, holding chosen keys, then
 * check the fighters' fields read by reflection and which texture each frame drew at given points.
 * xunit makes a new prove for each test, so every test starts from a freshly built game at the
 * menu and disposes it at the end. Most tests press Enter first to reach the arena. Some then
 * write positions or lives straight into the game's fighters to set up a case quickly.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace gioco_casa.Tests
{
    // One Game1 at a time: xunit runs the tests of one class one after the other.
    public class prove : IDisposable
    {
        readonly partita p = new partita();
        /// <summary>
        /// Each array is the one the game holds, so writing to an element's posizione or vite
        /// changes the running fight.
        /// </summary>
        readonly oggetto[] goku, ken;

        public prove()
        {
            goku = p.campo<oggetto[]>("goku");
            ken = p.campo<oggetto[]>("ken");
        }

        public void Dispose()
        {
            p.gioco.Dispose();
        }

        /// <summary>
        /// Holds the same keys for quanti frames. At 60 Hz, 120 frames is two seconds of game time.
        /// </summary>
        void frames(int quanti, params Keys[] premuti)
        {
            for (int i = 0; i < quanti; i++) p.frame(premuti);
        }

        [Fact]
        public void avvio_mostra_il_menu()
        {
            p.frame();
            Assert.Equal(1050, p.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(800, p.GraphicsDevice.PresentationParameters.BackBufferHeight);
            // The back buffer must be 1050 by 800 because partita copies each frame into a buffer
            // of exactly that size.
            Assert.Equal("menu", p.visto(525, 400));
            Assert.Equal("Goku1", p.visto(100, 750));
            Assert.Equal("ken1", p.visto(700, 730));
            // Each life bar is 180 one-pixel columns, two pixels apart, on row 100: Goku's from x
            // 80 and Ken's from x 650. For example, life 179 of Ken is at 650 + 2 * 179 = 1008.
            for (int i = 0; i < 180; i++)
            {
                Assert.Equal(Color.White, p.pixel(80 + 2 * i, 100));
                Assert.Equal(Color.White, p.pixel(650 + 2 * i, 100));
            }
        }

        [Fact]
        public void g_mostra_la_guida()
        {
            p.frame(Keys.G);
            Assert.Equal("guida", p.visto(525, 400));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void invio_apre_l_arena_e_prima_i_tasti_non_fanno_nulla(bool dalla_guida)
        {
            if (dalla_guida) p.frame(Keys.G);
            // Before Enter, arrows and attack keys must leave the screen and Goku's start X of 100
            // unchanged.
            p.frame(Keys.Right, Keys.A);
            Assert.Equal(dalla_guida ? "guida" : "menu", p.visto(525, 400));
            Assert.Equal(100, goku[0].posizione.X);
            Assert.Equal("Goku1", p.visto(100, 750));
            // The arena is checked one frame after the frame that pressed Enter.
            p.frame(Keys.Enter);
            p.frame();
            Assert.Equal("sfondo", p.visto(525, 400));
        }

        [Fact]
        public void le_frecce_muovono_e_fanno_saltare_goku()
        {
            p.frame(Keys.Enter);
            frames(2, Keys.Right);
            float x = goku[0].posizione.X;
            Assert.True(x > 100);
            frames(3, Keys.Left);
            Assert.True(goku[0].posizione.X < x);
            Assert.Equal("Goku1", p.visto(goku[0].posizione.X, 750));

            // Y grows downward. One frame of Up lifts Goku from the ground at 750 to between 650
            // and 700, and a second frame starts the fall back down.
            p.frame(Keys.Up);
            float y = goku[0].posizione.Y;
            Assert.InRange(y, 650, 700);
            p.frame(Keys.Up);
            Assert.True(goku[0].posizione.Y > y);
            frames(30);
            Assert.Equal(750, goku[0].posizione.Y);
        }

        [Theory]
        [InlineData(Keys.Left)]
        [InlineData(Keys.Right)]
        public void goku_resta_nello_schermo(Keys freccia)
        {
            p.frame(Keys.Enter);
            frames(120, freccia);
            Assert.InRange(goku[0].posizione.X, 0, 1050);
        }

        [Fact]
        public void calcio_e_pugno_tolgono_una_vita_a_ken()
        {
            p.frame(Keys.Enter);
            // Thirty pixels to Goku's right puts Ken within reach. The kick takes him from 180 to
            // 179 lives, and the bar's last column at x 1008 turns red.
            ken[0].posizione.X = goku[0].posizione.X + 30;
            p.frame(Keys.A);
            Assert.Equal(179, ken[0].vite);
            Assert.Equal(Color.Red, p.pixel(650 + 2 * 179, 100));
            Assert.Equal(Color.White, p.pixel(650 + 2 * 178, 100));
            Assert.Equal("Gokuca", p.visto(70, 790));
            Assert.Equal("kencad", p.visto(160, 680));

            // A punch pressed while the kick pose still shows must take no life.
            p.frame(Keys.S);
            Assert.Equal(179, ken[0].vite);
            Assert.Equal("Gokuca", p.visto(70, 790));

            ken[0].posizione.X = 600;
            // With A held for 15 frames Goku must return to his standing pose, so a held key is
            // not counted as new kicks.
            frames(15, Keys.A);
            Assert.Equal("Goku1", p.visto(70, 790));
            Assert.Equal("ken1", p.visto(ken[0].posizione.X, 730));

            ken[0].posizione.X = goku[0].posizione.X + 30;
            p.frame(Keys.S);
            Assert.Equal(178, ken[0].vite);
            Assert.Equal("Gokupu", p.visto(70, 790));
        }

        [Fact]
        public void ken_raggiunge_goku_e_lo_colpisce()
        {
            p.frame(Keys.Enter);
            // Up to 700 frames, about 11.7 seconds, for Ken to walk from his start and land the
            // first hit unaided.
            for (int i = 0; i < 700 && goku[0].vite == 180; i++) p.frame();
            Assert.Equal(179, goku[0].vite);
            Assert.Equal(Color.Red, p.pixel(80 + 2 * 179, 100));
            Assert.Equal(Color.White, p.pixel(80 + 2 * 178, 100));
            Assert.Equal("Gokucaduta", p.visto(70, 790));
            Assert.Equal("kenpugno", p.visto(160, 680));
        }

        [Fact]
        public void a_contatto_ken_colpisce_a_ogni_rialzata_e_dopo_un_secondo_viene_respinto()
        {
            p.frame(Keys.Enter);
            // Forty pixels is within Ken's reach. After 50 frames he must be closer, with 3 to 5
            // lives taken from Goku, and after 20 more frames he must be back beyond 40.
            ken[0].posizione.X = goku[0].posizione.X + 40;
            frames(50);
            Assert.True(ken[0].posizione.X < goku[0].posizione.X + 40);
            Assert.InRange(goku[0].vite, 175, 177);
            frames(20);
            Assert.True(ken[0].posizione.X > goku[0].posizione.X + 40);
        }

        [Fact]
        public void da_lontano_nessuno_colpisce()
        {
            p.frame(Keys.Enter);
            // From the start positions, about 600 pixels apart, a kick and 20 idle frames must
            // cost neither fighter a life.
            p.frame(Keys.A);
            frames(20);
            Assert.Equal(180, ken[0].vite);
            Assert.Equal(180, goku[0].vite);
        }

        [Fact]
        public void l_ultima_vita_di_ken_da_la_vittoria()
        {
            p.frame(Keys.Enter);
            ken[0].vite = 1;
            ken[0].posizione.X = goku[0].posizione.X + 30;
            p.frame(Keys.S);
            // kicks and punches go on after the win: Ken stays down, with no life under zero
            for (int i = 0; i < 20; i++) p.frame(i % 2 == 0 ? Keys.A : Keys.S);
            // After the win, the full-screen vittoria texture must cover the arena and both
            // fighters.
            frames(20);
            Assert.Equal(0, ken[0].vite);
            Assert.Equal("vittoria", p.visto(525, 400));
            Assert.Equal("vittoria", p.visto(70, 790));
            Assert.Equal("vittoria", p.visto(160, 680));
        }

        [Fact]
        public void l_ultima_vita_di_goku_da_la_sconfitta()
        {
            p.frame(Keys.Enter);
            goku[0].vite = 1;
            ken[0].posizione.X = goku[0].posizione.X + 40;
            frames(20);
            Assert.Equal("sconfitta", p.visto(525, 400));
            Assert.Equal("sconfitta", p.visto(70, 790));
            Assert.Equal("sconfitta", p.visto(160, 680));
            // Both ends of Goku's life bar, x 80 and x 1008, must show the defeat screen too.
            Assert.Equal("sconfitta", p.visto(80, 100));
            Assert.Equal("sconfitta", p.visto(1008, 100));

            // the fight does not go on after the defeat: no punch of Goku's fells Ken and turns it into a win
            ken[0].vite = 1;
            for (int i = 0; i < 16; i++) p.frame(i % 2 == 0 ? Keys.A : Keys.S);
            Assert.Equal("sconfitta", p.visto(525, 400));
            Assert.Equal(0, goku[0].vite);
        }

        [Fact]
        public void esc_chiude_il_gioco()
        {
            bool chiuso = false;
            // Exiting must be raised by a single frame with Escape held.
            p.gioco.Exiting += (s, e) => chiuso = true;
            p.frame(Keys.Escape);
            Assert.True(chiuso);
        }
    }
}
