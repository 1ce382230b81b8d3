using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

// MonoGame binds itself to the first thread that uses it, so every test runs on one thread.
[assembly: CollectionBehavior(MaxParallelThreads = 1)]

namespace SzostaGra_Model.Tests
{
    // One class: MonoGame runs one Game at a time.
    public class Game1Tests
    {
        [Fact]
        public void ShowsTheModelLitOnBlack()
        {
            using (Game1 game = new Game1())
            {
                game.RunOneFrame();

                Assert.Equal("Ilość siatek: 1", game.Window.Title);
                PresentationParameters bufor = game.GraphicsDevice.PresentationParameters;
                Color[] piksele = new Color[bufor.BackBufferWidth * bufor.BackBufferHeight];
                game.GraphicsDevice.GetBackBufferData(piksele);
                int srodek = bufor.BackBufferHeight / 2 * bufor.BackBufferWidth + bufor.BackBufferWidth / 2;
                Assert.Equal(Color.Black, piksele[0]);
                Assert.NotEqual(Color.Black, piksele[srodek]);
                // Lit: the default lights shade the face unevenly, where an unlit one is flat.
                Assert.NotEqual(piksele[srodek - 40 * bufor.BackBufferWidth - 40], piksele[srodek + 40 * bufor.BackBufferWidth + 40]);
            }
        }

        [Theory]
        [InlineData(Keys.Left, 0, -1, 0)]
        [InlineData(Keys.Right, 0, 1, 0)]
        [InlineData(Keys.Up, -1, 0, 0)]
        [InlineData(Keys.Down, 1, 0, 0)]
        [InlineData(Keys.OemComma, 0, 0, 1)]
        [InlineData(Keys.OemPeriod, 0, 0, -1)]
        public void HeldKeyTurnsTheModelFurtherEachFrame(Keys klawisz, int x, int y, int z)
        {
            Vector3 os = new Vector3(x, y, z);
            using (Game1 game = new Game1())
            {
                typeof(Keyboard).GetMethod("SetKeys", BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { new List<Keys> { klawisz } });
                FieldInfo efekt = typeof(Game1).GetField("efekt", BindingFlags.Instance | BindingFlags.NonPublic);

                game.RunOneFrame();
                float pierwszy = Kat(((BasicEffect)efekt.GetValue(game)).World, os);
                game.RunOneFrame();
                float drugi = Kat(((BasicEffect)efekt.GetValue(game)).World, os);

                Assert.True(pierwszy > 0f, $"first frame turned {pierwszy}");
                Assert.True(drugi > pierwszy, $"second frame turned {drugi}, first {pierwszy}");
            }
        }

        // The angle World turns a vector about os, positive by the right-hand rule; os itself must stay put.
        static float Kat(Matrix world, Vector3 os)
        {
            Assert.True(Vector3.Distance(Vector3.Transform(os, world), os) < 1e-4f, "turned off its axis");
            Vector3 p = new Vector3(os.Y, os.Z, os.X);
            Vector3 q = Vector3.Transform(p, world);
            return (float)Math.Atan2(Vector3.Dot(Vector3.Cross(p, q), os), Vector3.Dot(p, q));
        }

        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport("libSDL2-2.0.so.0")]
        static extern IntPtr SDL_JoystickOpen(int device_index);
        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        [Fact]
        public void BackOnGamePadOneExits()
        {
            using (Game1 game = new Game1())
            {
                int indeks = SDL_JoystickAttachVirtual(1 /* game controller */, 6, 15, 0);
                SDL_JoystickSetVirtualButton(SDL_JoystickOpen(indeks), 4 /* BACK */, 1);
                // Run() deletes the GL contexts of earlier disposed games, which died with their
                // display: an earlier test's game would crash it, so drop them first.
                ((List<IntPtr>)typeof(GraphicsDevice).GetField("_disposeContexts", BindingFlags.Static | BindingFlags.NonPublic)
                    .GetValue(null)).Clear();
                // A broken exit would hang CI: after 10 s the guard ends Run() itself and the test fails.
                bool wymuszone = false;
                using (new Timer(_ => { wymuszone = true; game.Exit(); }, null, 10000, Timeout.Infinite))
                    game.Run();
                Assert.False(wymuszone, "Back did not end Run()");
            }
        }
    }
}
