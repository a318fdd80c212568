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
            Assert.Equal("menu", p.visto(525, 400));
            Assert.Equal("Goku1", p.visto(100, 750));
            Assert.Equal("ken1", p.visto(700, 730));
            for (int i = 0; i < 180; i++)
            {
                Assert.Equal(Color.White, p.pixel(80 + 2 * i, 100));
                Assert.Equal(Color.White, p.pixel(650 + 2 * i, 100));
            }
        }
    }
}
