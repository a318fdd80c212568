/*
 * A two-fighter game on a 1050×800 window. A menu image shows until G switches to a guide image or
 * Enter starts the match. From then on, Update reads the keyboard each frame to move, jump and
 * attack with the goku fighter while ken walks toward it, and Draw paints the background, two rows
 * of health segments and the fighters. Each fighter is four oggetto frames whose vivo flags pick
 * the one drawn. Index 0 carries movement and lives, and a 200 ms timer returns both fighters to
 * frame 0 after any change. Hits turn health segments red, and zero lives swaps the background for
 * an end image.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace gioco_casa
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        /// <summary>
        /// tastiera holds this frame's keys and tastiera2 the previous frame's, so comparing them
        /// makes A and S fire once per press rather than every frame they are held.
        /// </summary>
        KeyboardState tastiera = new KeyboardState();
        KeyboardState tastiera2 = new KeyboardState();

        oggetto sfondo = new oggetto();
        oggetto sfondo2 = new oggetto();
        oggetto guida = new oggetto();
        /// <summary>
        /// Frame 0 is the one that moves and counts lives in vite; frames 1 to 3 only copy its
        /// position and are shown by toggling vivo.
        /// </summary>
        oggetto[] ken = new oggetto[4];
        oggetto[] goku = new oggetto[4];
        /// <summary>
        /// One segment per life, matching the default vite of 180, so the index of a fighter's
        /// remaining life count names the next segment to turn red.
        /// </summary>
        oggetto[] vita = new oggetto[180];
        oggetto[] vita2 = new oggetto[180];

        /// <summary>
        /// t counts milliseconds since the last frame change; tc counts milliseconds spent
        /// overlapping during a push-apart.
        /// </summary>
        int t = 0;
        int tc = 0;

        bool partita = false;
        bool guidag = false;
        /// <summary>
        /// Set on every frame change so the 200 ms return to frame 0 runs once per change, then
        /// cleared.
        /// </summary>
        bool cambio = true;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            // inschermo reads PreferredBackBufferWidth back as the right edge of the play area.
            graphics.PreferredBackBufferWidth = 1050;
            graphics.PreferredBackBufferHeight = 800;
            graphics.IsFullScreen = false;
            graphics.ApplyChanges();
            
            base.Initialize();
        }

        
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
           
            sfondo.texture = Content.Load<Texture2D>("sfondo");
            sfondo.posizione = new Vector2(0, 0);
            sfondo.vivo = false;

            guida.texture = Content.Load<Texture2D>("guida");
            guida.posizione = new Vector2(0, 0);
            guida.vivo = false;

            sfondo2.texture = Content.Load<Texture2D>("menu");
            sfondo2.posizione = new Vector2(0, 0);
            sfondo2.vivo = true; 

            // Every frame is first given the Goku1 texture, so all four origins are centred on
            // that texture even after frames 1 to 3 get their own images below.
            for (int i = 0; i < 4; i++)
            {
                goku[i] = new oggetto();
                goku[i].texture = Content.Load<Texture2D>("Goku1");
                // Y = 750 is the ground line that Update and Salta test for jumping.
                goku[i].posizione = new Vector2(100, 750);
                goku[i].origine = new Vector2((goku[i].texture.Width / 2), (goku[i].texture.Height / 2));
                goku[i].colore = Color.Honeydew;
            }           
            goku[0].vivo = true;
            goku[1].texture = Content.Load<Texture2D>("Gokuca");
            goku[2].texture = Content.Load<Texture2D>("Gokupu");
            goku[3].texture = Content.Load<Texture2D>("Gokucaduta");

            for (int i = 0; i < 4; i++)
            {
                ken[i] = new oggetto();
                ken[i].texture = Content.Load<Texture2D>("ken1");
                ken[i].posizione = new Vector2(700, 730);
                ken[i].origine = new Vector2((ken[i].texture.Width / 2), (ken[i].texture.Height / 2));
                ken[i].colore = Color.Honeydew;
            }
            ken[0].vivo = true; 
            ken[1].texture = Content.Load<Texture2D>("kencalcio");
            ken[2].texture = Content.Load<Texture2D>("kenpugno");
            ken[3].texture = Content.Load<Texture2D>("kencad");

             // a steps 2 px per segment, so the 180 segments span x 80 to 438 for the player bar
             // and 650 to 1008 for the opponent bar.
             float a = 0;
             for (int i = 0; i < 180; i++)
             {
                 vita[i] = new oggetto();
                 vita[i].vivo = true;
                 vita[i].texture = Content.Load<Texture2D>("vita");
                 vita[i].posizione = new Vector2(80+a, 100);
                 vita[i].origine = new Vector2((vita[i].texture.Width / 2), (vita[i].texture.Height / 2));
                 vita[i].colore = Color.White;
                 a = a + 2;

             }

             a = 0;
             for (int i = 0; i < 180; i++)
             {
                 vita2[i] = new oggetto();
                 vita2[i].vivo = true;
                 vita2[i].texture = Content.Load<Texture2D>("vita");
                 vita2[i].posizione = new Vector2(650+a, 100);
                 vita2[i].origine = new Vector2((vita2[i].texture.Width / 2), (vita2[i].texture.Height / 2));
                 vita2[i].colore = Color.White;
                 a = a + 2;
             }
             
        }

        protected override void UnloadContent()
        {
            
        }

        /// <summary>
        /// Draws at posizione with the texture's own size; the origin is in texture pixels, so the
        /// texture centre lands on posizione, rotated by direzione.
        /// </summary>
        public void disegnatore(oggetto forma)
        {
            Rectangle area = new Rectangle((int)forma.posizione.X, (int)forma.posizione.Y, forma.texture.Width, forma.texture.Height);
            spriteBatch.Draw(forma.texture, area, null, forma.colore, forma.direzione, forma.origine, SpriteEffects.None, 1);
        }

        /// <summary>
        /// Each box starts at posizione and extends half the texture size right and down, at z = 0.
        /// For example, a 100×80 texture at (100, 750) gives the box (100, 750)–(150, 790).
        /// </summary>
        public bool collisione(oggetto forma1, oggetto forma2)
        {
            BoundingBox test = new BoundingBox(new Vector3(forma1.posizione.X, forma1.posizione.Y, 0), new Vector3(forma1.posizione.X + forma1.texture.Width / 2, forma1.posizione.Y + forma1.texture.Height / 2, 0));
            BoundingBox test2 = new BoundingBox(new Vector3(forma2.posizione.X, forma2.posizione.Y, 0), new Vector3(forma2.posizione.X + forma2.texture.Width / 2, forma2.posizione.Y + forma2.texture.Height / 2, 0));
            return test.Intersects(test2);
        }

        /// <summary>
        /// Acts as gravity: while above the ground line it moves down 4 px per frame, so a 100 px
        /// jump lands after 25 frames.
        /// </summary>
        public void Salta(float altezza)
        {
            if (goku[0].posizione.Y < 750)
            {
                goku[0].posizione.Y = goku[0].posizione.Y + 4;
            }
        }

        /// <summary>
        /// Only X is clamped: left of 0 moves to 20, past the window width moves to the width, and
        /// the result reports whether either happened.
        /// </summary>
        public bool inschermo(oggetto forma)
        {
            bool fuori=false;
            if (forma.posizione.X < 0) { forma.posizione.X = 20; fuori = true; }
            if (forma.posizione.X > graphics.PreferredBackBufferWidth) { forma.posizione.X = graphics.PreferredBackBufferWidth; fuori = true; }

            return fuori;
        }
        
        protected override void Update(GameTime gameTime)
        {

            // Checked before the menu logic, so Escape or the pad's Back button quits from any
            // screen.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Escape))
                this.Exit();
            
             tastiera = Keyboard.GetState();
             // The guidag and partita flags are latched and never cleared, so the guide stays up
             // until Enter and the match never returns to the menu.
             if (tastiera.IsKeyDown(Keys.G)) { guidag = true; }
             if (guidag == true) { sfondo2.vivo = false; guida.vivo = true; }
             if (tastiera.IsKeyDown(Keys.Enter)) { partita = true;}

             if (partita == true)
             {
                 sfondo2.vivo = false;
                 sfondo.vivo = true;
                 guida.vivo = false;

                 // Right adds 5 while speed is under 8, and Left subtracts 5.2 while speed is over
                 // -5. Speed is then multiplied by 0.47 after moving, so holding Right gives steps
                 // of 5, 7.35 and 8.45 px, nearing about 9.4 px per frame.
                 if (tastiera.IsKeyDown(Keys.Right))
                 { if (goku[0].velocità < 8)
                         goku[0].velocità = goku[0].velocità + 5; }

                 if (tastiera.IsKeyDown(Keys.Left))
                 { if (goku[0].velocità > -5)
                      goku[0].velocità = goku[0].velocità - 5.2f; }

                 if (tastiera.IsKeyDown(Keys.Up))
                 {
                     // The exact-equality test on the ground line allows a jump only when
                     // standing, so there is no second jump in mid-air.
                     if (goku[0].posizione.Y == 750)
                     {
                         goku[0].posizione.Y = goku[0].posizione.Y - 100; 
                     }
                 }

                 Salta(goku[0].posizione.Y);

                 // With direzione at 0, cos is 1 and sin is 0, so the speed moves X only.
                 goku[0].posizione.X = goku[0].posizione.X + (float)(Math.Cos(goku[0].direzione) * goku[0].velocità);
                 goku[0].posizione.Y = goku[0].posizione.Y + (float)(Math.Sin(goku[0].direzione) * goku[0].velocità);



                 goku[0].velocità = goku[0].velocità * .47f;

                 for (int i = 1; i < 4; i++)
                 {
                     goku[i].posizione.X = goku[0].posizione.X;
                     goku[i].posizione.Y = goku[0].posizione.Y;
                     goku[i].velocità = goku[i].velocità * .47f;

                 }

                 // After 200 ms without a new change, and while both fighters have lives left,
                 // both go back to frame 0.
                 t = t + gameTime.ElapsedGameTime.Milliseconds;
                 if (t > 200 && cambio == true && goku[0].vite > 0 && ken[0].vite > 0)
                 {
                     goku[0].vivo = true;
                     ken[0].vivo = true;
                     goku[3].vivo = false;
                     goku[1].vivo = false;
                     goku[2].vivo = false;
                     ken[3].vivo = false;
                     ken[1].vivo = false;
                     ken[2].vivo = false;
                     cambio = false;
                 }
                 
                 // Attacks start only on a fresh press, and only while ken shows its frame 0. A
                 // shows frame 1 and S shows frame 2, and either one restarts the 200 ms timer.
                 if (tastiera.IsKeyDown(Keys.A) && tastiera2.IsKeyUp(Keys.A) && ken[0].vivo == true)
                 {
                     goku[0].vivo = false;
                     goku[1].vivo = true;
                     goku[2].vivo = false;
                     t = 0;
                     cambio = true;
                 }
                 if (tastiera.IsKeyDown(Keys.S) && tastiera2.IsKeyUp(Keys.S) && ken[0].vivo == true)
                 {
                     goku[0].vivo = false;
                     goku[1].vivo = false;
                     goku[2].vivo = true;
                     t = 0;
                     cambio = true;
                 }

                 // A hit costs ken one life only while ken[0] is shown. Switching to ken[3] hides
                 // ken[0], so one attack lands once. From 180 lives, the first hit leaves 179 and
                 // reddens vita2[179], so the bar empties from its right end.
                 if (goku[1].vivo == true || goku[2].vivo == true)
                 {
                     if ((collisione(goku[1], ken[0]) == true) || (collisione(goku[2], ken[0]) == true))
                     {
                         if (ken[0].vivo == true) { ken[0].vite = ken[0].vite - 1; }
                         vita2[ken[0].vite].colore = Color.Red;
                         if (ken[0].vivo == true && (goku[1].vivo == true || goku[2].vivo == true))
                         {                             
                             ken[3].vivo = true;
                             ken[0].vivo = false;
                             ken[1].vivo = false;
                             ken[2].vivo = false;
                             t = 0;
                             cambio = true;
                         }
                     }
                 }

                 // Hides every fighter frame and swaps the match background for the victory image;
                 // Draw also stops drawing fighters once either life count is 0.
                 if (ken[0].vite == 0) 
                 { 
                     goku[0].vivo = false;
                     ken[0].vivo = false;
                     goku[3].vivo = false;
                     goku[1].vivo = false;
                     goku[2].vivo = false;
                     ken[3].vivo = false;
                     ken[1].vivo = false;
                     ken[2].vivo = false;
                     sfondo.texture = Content.Load<Texture2D>("vittoria"); 
                 }


                 // Contact while ken shows frame 0 costs the player a life and shows ken[2] over
                 // goku[3]. Hiding ken[0] blocks further hits until the 200 ms reset.
                 if ((collisione(ken[0], goku[0]) == true) && (ken[0].vivo == true))
                 {                     
                     goku[0].vite = goku[0].vite - 1;
                     if (goku[0].vite >= 0) { vita[goku[0].vite].colore = Color.Red; }

                     ken[2].vivo = true;                     
                     goku[3].vivo = true;
                     ken[0].vivo = false;
                     ken[1].vivo = false;
                     ken[3].vivo = false;
                     goku[0].vivo = false;
                     goku[1].vivo = false;
                     goku[2].vivo = false;
                     t = 0;
                     cambio = true;

                     // Unlike the win branch, a loss also hides both health bars before showing
                     // the defeat image.
                     if (goku[0].vite == 0)
                     {
                         goku[0].vivo = false;
                         ken[0].vivo = false;
                         goku[3].vivo = false;
                         goku[1].vivo = false;
                         goku[2].vivo = false;
                         ken[3].vivo = false;
                         ken[1].vivo = false;
                         ken[2].vivo = false;
                         for (int j = 0; j < 180; j++)
                         {
                             vita[j].vivo = false;
                             vita2[j].vivo = false;
                         }
                         sfondo.texture = Content.Load<Texture2D>("sconfitta"); 
                     }
                 }

                 // Ken's other frames follow frame 0 on X only; their Y stays at 730 from
                 // LoadContent.
                 for (int i = 1; i < 4; i++)
                 {
                     ken[i].posizione.X=ken[0].posizione.X;
                 }

                 // During the first 1000 ms of accumulated contact, ken's frames 1 to 3 sit 30 px
                 // right of goku's matching frames. After that, tc resets and every ken frame
                 // jumps to half a texture width plus 25 px right of goku, pushing the fighters
                 // apart. tc keeps its count between separate contacts.
                 if (collisione(goku[1], ken[0]) == true || collisione(goku[2], ken[0]) == true || collisione(goku[3], ken[0]) == true || collisione(ken[0], goku[0]) == true || collisione(ken[0], goku[1]) == true)
                 {
                     if (tc < 1000)
                     {
                         for (int i = 1; i < 4; i++)
                         {
                             ken[i].posizione.X = goku[i].posizione.X + 30;
                         }
                         tc = tc + gameTime.ElapsedGameTime.Milliseconds;
                     }
                     else
                     {
                         tc = 0;
                         ken[0].posizione.X = goku[0].posizione.X + goku[0].texture.Width / 2 + 25;
                         ken[1].posizione.X = goku[1].posizione.X + goku[1].texture.Width / 2 + 25;
                         ken[2].posizione.X = goku[2].posizione.X + goku[2].texture.Width / 2 + 25;
                         ken[3].posizione.X = goku[3].posizione.X + goku[3].texture.Width / 2 + 25;
                     }
                 }

                 // Ken drifts left 1 px per frame toward the player before the X clamps run.
                 ken[0].posizione.X = ken[0].posizione.X -1;
                 for (int i = 0; i < 4; i++)
                 {
                     inschermo(ken[i]);
                 }
                 for (int i = 0; i < 4; i++)
                 {
                     inschermo(goku[i]);
                 }

                 // Stored after the A and S checks so the next frame compares against this one.
                 tastiera2 = tastiera;

                 base.Update(gameTime);
             }
        }

        protected override void Draw(GameTime gameTime)
        {
            // SpriteBatch draws in call order here, so backgrounds go first, health bars over them
            // and fighters on top.
            GraphicsDevice.Clear(Color.Chartreuse);
            
            spriteBatch.Begin();

            if (sfondo.vivo == true)
            {
                disegnatore(sfondo);
            }
            if (guida.vivo == true)
            {
                disegnatore(guida);
            }
            if (sfondo2.vivo == true)
            {               
                disegnatore(sfondo2);
            }
            
            for (int i = 0; i < 180; i++)
            {
                if (vita[i].vivo == true)
                {
                    disegnatore(vita[i]);
                }
            }
            for (int i = 0; i < 180; i++)
            {
                if (vita2[i].vivo == true)
                {
                    disegnatore(vita2[i]);
                }
            }
            for (int i = 0; i < 4; i++)
            {
                // Fighters are drawn only while both fighters still have lives, which hides them
                // on the end screens.
                if (goku[i].vivo == true && goku[0].vite > 0 && ken[0].vite>0)
                {
                    disegnatore(goku[i]);
                }
                if (ken[i].vivo == true && goku[0].vite > 0 && ken[0].vite > 0)
                {
                    disegnatore(ken[i]);
                }
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
