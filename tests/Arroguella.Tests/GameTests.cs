using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

// The map generator's random sequence is static, so no two maps are made at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Arroguella.Tests
{
    /// <summary>
    /// The game run for its first frame; Frame runs one more with the given keys down.
    /// </summary>
    internal sealed class RunningGame : IDisposable
    {
        internal readonly Arroguella Game = new Arroguella();
        internal bool Exited;

        internal RunningGame()
        {
            Game.Exiting += (sender, e) => Exited = true;
            Game.RunOneFrame();
        }

        internal void Frame(params Keys[] held)
        {
            // The list that the window's key events fill and Keyboard.GetState reads.
            var keys = (List<Keys>) typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            keys.Clear();
            keys.AddRange(held);
            Game.RunOneFrame();
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    public class GameTests
    {
        [Fact]
        public void StartsOnTheTitleScreenWithItsFont()
        {
            using (var running = new RunningGame())
            {
                Assert.IsType<TitleScreen>(running.Game.CurrentScreen);
                Assert.NotNull(running.Game.Font);
            }
        }

        [Fact]
        public void EnterOpensTheGameEscapeGoesBackAndASecondEscapeQuits()
        {
            using (var running = new RunningGame())
            {
                GameScreen gameScreen = running.Game.GameScreen;
                running.Frame(Keys.Enter);
                Assert.Same(gameScreen, running.Game.CurrentScreen);
                running.Frame();

                // The Escape that leaves the game screen is still down on the title: it must not quit.
                running.Frame(Keys.Escape);
                running.Frame(Keys.Escape);
                running.Frame(Keys.Escape);
                Assert.IsType<TitleScreen>(running.Game.CurrentScreen);
                Assert.False(running.Exited);
                running.Frame();

                running.Frame(Keys.Enter);
                Assert.Same(gameScreen, running.Game.CurrentScreen);
                running.Frame();
                running.Frame(Keys.Escape);
                running.Frame();
                Assert.False(running.Exited);
                running.Frame(Keys.Escape);
                running.Frame();
                Assert.True(running.Exited);
            }
        }

        [Fact]
        public void TheGameScreenFillsItsBackgroundsInTheirOwnColourAndMakesNoTexturePerFrame()
        {
            using (var running = new RunningGame())
            {
                GraphicsDevice device = running.Game.GraphicsDevice;
                var target = new RenderTarget2D(device, 1024, 768);
                var spriteBatch = new SpriteBatch(device);
                // The device's list of the textures and other resources made on it.
                var resources = (System.Collections.IList) typeof(GraphicsDevice).GetField("_resources", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(device);
                void DrawFrame()
                {
                    device.SetRenderTarget(target);
                    spriteBatch.Begin();
                    running.Game.GameScreen.Draw(spriteBatch);
                    spriteBatch.End();
                    device.SetRenderTarget(null);
                }

                DrawFrame();
                int afterFirstFrame = resources.Count;
                DrawFrame();
                DrawFrame();
                Assert.Equal(afterFirstFrame, resources.Count);

                // Below the last row of tiles the map's own grey shows.
                var pixel = new Color[1];
                target.GetData(0, new Rectangle(10, 580, 1, 1), pixel, 0, 1);
                Assert.Equal(new Color(75, 75, 75), pixel[0]);
            }
        }

        [Fact]
        public void AnArrowKeyHeldDownMovesThePlayerOneTile()
        {
            using (var running = new RunningGame())
            {
                Player player = running.Game.GameScreen.Player;
                Vector2 start = player.Coords;
                running.Frame(Keys.Enter);
                running.Frame();

                // The start is a room's centre, with floor on each side.
                running.Frame(Keys.Left);
                running.Frame(Keys.Left);
                running.Frame(Keys.Left);
                Assert.Equal(start - Vector2.UnitX, player.Coords);
            }
        }
    }
}
