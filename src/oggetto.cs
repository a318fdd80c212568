/*
 * Holds one drawable sprite's data: texture, position, rotation, speed, centring origin, tint, a
 * vivo flag deciding whether it is drawn, and lives starting at 180.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace gioco_casa
{
    public class oggetto
    {
        //variabili
        public Texture2D texture = null;
        public Vector2 posizione = Vector2.Zero;
        public float direzione = 0;
        public float velocità = 0;
        public Vector2 origine = Vector2.Zero;
        public Color colore = Color.White;
        public bool vivo = false;
        public int vite = 180;   
    }
    }
