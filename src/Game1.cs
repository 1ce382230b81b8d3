/*
 * Loads a teapot model and draws it with one shared lit BasicEffect, letting the keyboard turn it.
 * Initialize sets up the effect's camera, projection and lighting. LoadContent loads the model,
 * shows its mesh count in the window title and puts that effect on every mesh part. Each Update
 * builds a rotation from the held keys and folds it into the effect's World matrix, which Draw
 * then uses.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace SzostaGra_Model
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Shared by all mesh parts after LoadContent; its World matrix holds the rotation built up
        /// over all frames so far.
        /// </summary>
        BasicEffect efekt;
        Model czajniczek;

        public Game1()
        {



            IsMouseVisible = true;
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {

            // Created before base.Initialize, which in XNA calls LoadContent, so the effect exists
            // by the time it is assigned to the mesh parts.
            efekt = new BasicEffect(GraphicsDevice);

            efekt.World = Matrix.Identity;
            efekt.View = Matrix.CreateLookAt(
                new Vector3(0f, 0f, 2.5f),
                Vector3.Zero,
                Vector3.Up);
            // The near plane is 1 unit away and 2 units tall, so the vertical field of view is 90
            // degrees; the width is scaled by the aspect ratio to keep proportions.
            efekt.Projection = Matrix.CreatePerspective(
                2f * graphics.GraphicsDevice.Viewport.AspectRatio,
                2f, 1f, 100f);

            efekt.PreferPerPixelLighting = true;
            efekt.EnableDefaultLighting();
            base.Initialize();
        }

        protected override void LoadContent()
        {
           czajniczek = Content.Load<Model>("teapot");
            Window.Title = "Ilość siatek: " +
               czajniczek.Meshes.Count.ToString();
            // Once each part's effect is replaced, the camera, lighting and rotation set on efekt
            // apply to the whole model.
            foreach (ModelMesh siatka in czajniczek.Meshes)
                foreach (ModelMeshPart czesc in siatka.MeshParts)
                    czesc.Effect = efekt;
        }

        protected override void UnloadContent()
        {

        }

        protected override void Update(GameTime gameTime)
        {

            GamePadState stan_pada = GamePad.GetState(PlayerIndex.One);
            if (stan_pada.Buttons.Back
            == ButtonState.Pressed)
                this.Exit();
            KeyboardState stan_klawiatury = Keyboard.GetState();
            // Rotation runs at 2 radians per second, so a 1/60 s frame turns about 0.033 rad; keys
            // held together combine in the order tested below.
            Matrix ruch = Matrix.Identity;
            if (stan_klawiatury.IsKeyDown(Keys.Left))
                ruch *= Matrix.CreateRotationY(
                (float)(-2 * gameTime.ElapsedGameTime.TotalSeconds));
            if (stan_klawiatury.IsKeyDown(Keys.Right))
                ruch *= Matrix.CreateRotationY(
                (float)(2 * gameTime.ElapsedGameTime.TotalSeconds));
            if (stan_klawiatury.IsKeyDown(Keys.Up))
                ruch *= Matrix.CreateRotationX(
                (float)(-2 * gameTime.ElapsedGameTime.TotalSeconds));
            if (stan_klawiatury.IsKeyDown(Keys.Down))
                ruch *= Matrix.CreateRotationX(
                (float)(2 * gameTime.ElapsedGameTime.TotalSeconds));
            if (stan_klawiatury.IsKeyDown(Keys.OemComma))
                ruch *= Matrix.CreateRotationZ(
                (float)(2 * gameTime.ElapsedGameTime.TotalSeconds));
            if (stan_klawiatury.IsKeyDown(Keys.OemPeriod))
                ruch *= Matrix.CreateRotationZ(
                (float)(-2 * gameTime.ElapsedGameTime.TotalSeconds));
            // Multiplying on the right applies this frame's turn after the earlier ones, so the
            // model turns about fixed world axes.
            efekt.World *= ruch;
            base.Update(gameTime);
        }



        protected override void Draw(GameTime gameTime)
        {
            // Meshes render with efekt's current World, so the rotation built up in Update shows
            // here.
            GraphicsDevice.Clear(Color.Black);
            foreach (ModelMesh siatka in czajniczek.Meshes)
                foreach (Effect efekt_siatki in siatka.Effects)
                    siatka.Draw();
            base.Draw(gameTime);
        }

    }
}
