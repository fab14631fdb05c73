/*
 * Main window. It connects a shared scene of positioned objects to a canvas and lets the user pick
 * a fractal from the library, set its depth and color, and toggle drawing options. The constructor
 * reads the scene from GlobalObjects under the name "Space", so that entry must be registered
 * first. Every object in the scene gets a drawer in objectsDrawer's map. Each UI handler changes a
 * drawer setting or replaces the fractal, then asks the canvas to redraw.
 */
namespace Fractals.Windows
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Fractals.Core;
	using Fractals.Data;
	using Fractals.Drawing;
	using Fractals.Geometry;
	using Fractals.Windows.Controls;


	public class MainForm : Form
	{
		/// <summary>
		/// Plain PositionedObjects whose drawers give them their look. Their default rectangle is
		/// unbounded, so they always pass the viewport test.
		/// </summary>
		readonly PositionedObject coordinateSurface;
		readonly PositionedObject cursorCoordinate;
		/// <summary>
		/// Not readonly because each fractal selection replaces it.
		/// </summary>
		LinearFractal linearFractal;
		readonly ObjectsCollectionDrawer objectsDrawer;
		readonly LinearFractalDrawer linearFractalDrawer;
		readonly PositionedObjectsCollection space;


		public MainForm()
		{
			InitializeComponent();

			// Returns null if "Space" was never registered, and the Add calls below would then
			// throw.
			space = GlobalObjects.Inst.Get<PositionedObjectsCollection>("Space");
			objectsDrawer = new ObjectsCollectionDrawer();

			coordinateSurface = new PositionedObject();
			space.Add(coordinateSurface);
			objectsDrawer.Drawers.Set(coordinateSurface, new CoordinateSurfaceDrawer());

			cursorCoordinate = new PositionedObject();
			space.Add(cursorCoordinate);
			objectsDrawer.Drawers.Set(cursorCoordinate, new CoordinateDrawer());

			// The viewport starts at the world origin with the canvas's current size.
			canvas.Viewport = new Viewport(new PointF(0.0f, 0.0f), canvas.Size);
			canvas.Objects = this.space;
			canvas.ObjectsDrawer = this.objectsDrawer;
			canvas.CursorCoordinate = cursorCoordinate;

			// Both objects were just added, so both boxes start checked.
			drawCoordinateSurfaceCheckBox.Checked = space.Contains(coordinateSurface);
			drawMouseCoordinateCheckBox.Checked = space.Contains(cursorCoordinate);

			// linear fractal
			linearFractalDrawer = new LinearFractalDrawer
			{
				FractalPen = new Pen(Color.FromArgb(0, 255, 0)),
				FractalDeep = 2
			};

			drawBaseLinesCheckBox.Checked = linearFractalDrawer.DoesDrawBaseLines;
			drawDeepestOnlyCheckBox.Checked = linearFractalDrawer.DoesDrawDeepestFragmentsOnly;
			// The slider starts at 1, so setting it to 2 raises ValueChanged, which redraws the
			// canvas.
			fractalDeepSlider.Value = linearFractalDrawer.FractalDeep;

			// setup combo box and initial fractal
			var keys = new List<string>(LinearFractalLibrary.Keys);
			// Sorted so the names appear alphabetically. Selecting an item raises
			// SelectedIndexChanged, which builds and draws the first fractal.
			keys.Sort();
			fractalsComboBox.Items.AddRange(keys.ToArray());
			fractalsComboBox.SelectedItem = "Piphagor tree";
		}

		/// <summary>
		/// Unregisters the previous fractal from both the scene and the drawer map, so it is no
		/// longer drawn. Then it installs the newly selected one.
		/// </summary>
		void SetupFractalObject()
		{
			if (linearFractal != null)
			{
				if (space.Contains(linearFractal))
				{
					space.Remove(linearFractal);
				}
				if (objectsDrawer.Drawers.Contains(linearFractal))
				{
					objectsDrawer.Drawers.Remove(linearFractal);
				}
			}

			linearFractal = LinearFractalLibrary.Get((string)fractalsComboBox.SelectedItem);
			// Scaled to 100 and turned by π, which flips the shape through the origin.
			linearFractal.Scale(100);
			linearFractal.Rotate((float)Math.PI);

			space.Add(linearFractal);
			objectsDrawer.Drawers.Set(linearFractal, linearFractalDrawer);
			canvas.Fractal = linearFractal;

			// Resets the depth to 2 on every switch. If the slider already shows 2, no event
			// fires, and the drawer already holds that value.
			fractalDeepSlider.Value = 2;
		}

		// ui handlers:

		void fractalDeepSlider_ValueChanged(object sender, EventArgs e)
		{
			linearFractalDrawer.FractalDeep = fractalDeepSlider.Value;
			DrawObjects();
		}

		void drawBaseLinesCheckBox_Click(object sender, EventArgs e)
		{
			linearFractalDrawer.DoesDrawBaseLines = drawBaseLinesCheckBox.Checked;
			DrawObjects();
		}


		void DrawObjects()
		{
			canvas.DrawObjects();
		}


		void drawDeepestOnlyCheckBox_Click(object sender, EventArgs e)
		{
			linearFractalDrawer.DoesDrawDeepestFragmentsOnly = drawDeepestOnlyCheckBox.Checked;
			DrawObjects();
		}

		void drawCoordinateSurfaceCheckBox_Click(object sender, EventArgs e)
		{
			// Hides the object through its drawer's IsVisible flag instead of removing it from the
			// scene.
			objectsDrawer.Drawers[coordinateSurface].IsVisible = drawCoordinateSurfaceCheckBox.Checked;
			DrawObjects();
		}

		void drawMouseCoordinateCheckBox_Click(object sender, EventArgs e)
		{
			objectsDrawer.Drawers[cursorCoordinate].IsVisible = drawMouseCoordinateCheckBox.Checked;
			DrawObjects();
		}

		void fractalColorButton_Click(object sender, EventArgs e)
		{
			// The dialog result is not checked. Because Color was preset to the current pen color,
			// cancelling writes the same color back.
			colorDialog.Color = linearFractalDrawer.FractalPen.Color;
			colorDialog.ShowDialog();
			// Changes the drawer's existing pen in place.
			linearFractalDrawer.FractalPen.Color = colorDialog.Color;
			DrawObjects();
		}

		void fractalsComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetupFractalObject();
			DrawObjects();
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls. The canvas properties start as null here and are filled in by the
		/// constructor afterwards. The depth slider ranges from 1 to 15.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.controlPanel = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.fractalsComboBox = new System.Windows.Forms.ComboBox();
			this.fractalColorButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.drawMouseCoordinateCheckBox = new System.Windows.Forms.CheckBox();
			this.drawCoordinateSurfaceCheckBox = new System.Windows.Forms.CheckBox();
			this.drawDeepestOnlyCheckBox = new System.Windows.Forms.CheckBox();
			this.drawBaseLinesCheckBox = new System.Windows.Forms.CheckBox();
			this.fractalDeepSlider = new System.Windows.Forms.TrackBar();
			this.linearFractalLibraryBindingSource2 = new System.Windows.Forms.BindingSource(this.components);
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.linearFractalLibraryBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.canvas = new Fractals.Windows.Controls.ViewportCanvas();
			this.linearFractalLibraryBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
			this.controlPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fractalDeepSlider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.linearFractalLibraryBindingSource2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.linearFractalLibraryBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.linearFractalLibraryBindingSource1)).BeginInit();
			this.SuspendLayout();
			// 
			// controlPanel
			// 
			this.controlPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.controlPanel.Controls.Add(this.label2);
			this.controlPanel.Controls.Add(this.fractalsComboBox);
			this.controlPanel.Controls.Add(this.fractalColorButton);
			this.controlPanel.Controls.Add(this.label1);
			this.controlPanel.Controls.Add(this.drawMouseCoordinateCheckBox);
			this.controlPanel.Controls.Add(this.drawCoordinateSurfaceCheckBox);
			this.controlPanel.Controls.Add(this.drawDeepestOnlyCheckBox);
			this.controlPanel.Controls.Add(this.drawBaseLinesCheckBox);
			this.controlPanel.Controls.Add(this.fractalDeepSlider);
			this.controlPanel.Location = new System.Drawing.Point(662, 4);
			this.controlPanel.Name = "controlPanel";
			this.controlPanel.Size = new System.Drawing.Size(143, 622);
			this.controlPanel.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(15, 190);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(44, 13);
			this.label2.TabIndex = 12;
			this.label2.Text = "Fractals";
			// 
			// fractalsComboBox
			// 
			this.fractalsComboBox.DropDownHeight = 200;
			this.fractalsComboBox.FormattingEnabled = true;
			this.fractalsComboBox.IntegralHeight = false;
			this.fractalsComboBox.Location = new System.Drawing.Point(18, 206);
			this.fractalsComboBox.Name = "fractalsComboBox";
			this.fractalsComboBox.Size = new System.Drawing.Size(111, 21);
			this.fractalsComboBox.TabIndex = 11;
			this.fractalsComboBox.SelectedIndexChanged += new System.EventHandler(this.fractalsComboBox_SelectedIndexChanged);
			// 
			// fractalColorButton
			// 
			this.fractalColorButton.Location = new System.Drawing.Point(18, 160);
			this.fractalColorButton.Name = "fractalColorButton";
			this.fractalColorButton.Size = new System.Drawing.Size(39, 21);
			this.fractalColorButton.TabIndex = 9;
			this.fractalColorButton.Text = "Color";
			this.fractalColorButton.UseVisualStyleBackColor = true;
			this.fractalColorButton.Click += new System.EventHandler(this.fractalColorButton_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(33, 13);
			this.label1.TabIndex = 8;
			this.label1.Text = "Deep";
			// 
			// drawMouseCoordinateCheckBox
			// 
			this.drawMouseCoordinateCheckBox.AutoSize = true;
			this.drawMouseCoordinateCheckBox.Location = new System.Drawing.Point(18, 137);
			this.drawMouseCoordinateCheckBox.Name = "drawMouseCoordinateCheckBox";
			this.drawMouseCoordinateCheckBox.Size = new System.Drawing.Size(111, 17);
			this.drawMouseCoordinateCheckBox.TabIndex = 7;
			this.drawMouseCoordinateCheckBox.Text = "Mouse coordinate";
			this.drawMouseCoordinateCheckBox.UseVisualStyleBackColor = true;
			this.drawMouseCoordinateCheckBox.Click += new System.EventHandler(this.drawMouseCoordinateCheckBox_Click);
			// 
			// drawCoordinateSurfaceCheckBox
			// 
			this.drawCoordinateSurfaceCheckBox.AutoSize = true;
			this.drawCoordinateSurfaceCheckBox.Location = new System.Drawing.Point(18, 114);
			this.drawCoordinateSurfaceCheckBox.Name = "drawCoordinateSurfaceCheckBox";
			this.drawCoordinateSurfaceCheckBox.Size = new System.Drawing.Size(115, 17);
			this.drawCoordinateSurfaceCheckBox.TabIndex = 6;
			this.drawCoordinateSurfaceCheckBox.Text = "Coordinate surface";
			this.drawCoordinateSurfaceCheckBox.UseVisualStyleBackColor = true;
			this.drawCoordinateSurfaceCheckBox.Click += new System.EventHandler(this.drawCoordinateSurfaceCheckBox_Click);
			// 
			// drawDeepestOnlyCheckBox
			// 
			this.drawDeepestOnlyCheckBox.AutoSize = true;
			this.drawDeepestOnlyCheckBox.Location = new System.Drawing.Point(18, 91);
			this.drawDeepestOnlyCheckBox.Name = "drawDeepestOnlyCheckBox";
			this.drawDeepestOnlyCheckBox.Size = new System.Drawing.Size(114, 17);
			this.drawDeepestOnlyCheckBox.TabIndex = 5;
			this.drawDeepestOnlyCheckBox.Text = "Draw deepest only";
			this.drawDeepestOnlyCheckBox.UseVisualStyleBackColor = true;
			this.drawDeepestOnlyCheckBox.Click += new System.EventHandler(this.drawDeepestOnlyCheckBox_Click);
			// 
			// drawBaseLinesCheckBox
			// 
			this.drawBaseLinesCheckBox.AutoSize = true;
			this.drawBaseLinesCheckBox.Location = new System.Drawing.Point(18, 68);
			this.drawBaseLinesCheckBox.Name = "drawBaseLinesCheckBox";
			this.drawBaseLinesCheckBox.Size = new System.Drawing.Size(101, 17);
			this.drawBaseLinesCheckBox.TabIndex = 4;
			this.drawBaseLinesCheckBox.Text = "Draw base lines";
			this.drawBaseLinesCheckBox.UseVisualStyleBackColor = true;
			this.drawBaseLinesCheckBox.Click += new System.EventHandler(this.drawBaseLinesCheckBox_Click);
			// 
			// fractalDeepSlider
			// 
			this.fractalDeepSlider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.fractalDeepSlider.Location = new System.Drawing.Point(7, 26);
			this.fractalDeepSlider.Maximum = 15;
			this.fractalDeepSlider.Minimum = 1;
			this.fractalDeepSlider.Name = "fractalDeepSlider";
			this.fractalDeepSlider.Size = new System.Drawing.Size(127, 45);
			this.fractalDeepSlider.TabIndex = 3;
			this.fractalDeepSlider.Value = 1;
			this.fractalDeepSlider.ValueChanged += new System.EventHandler(this.fractalDeepSlider_ValueChanged);
			// 
			// canvas
			// 
			this.canvas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.canvas.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.canvas.CursorCoordinate = null;
			this.canvas.Fractal = null;
			this.canvas.Location = new System.Drawing.Point(1, 3);
			this.canvas.Name = "canvas";
			this.canvas.Objects = null;
			this.canvas.ObjectsDrawer = null;
			this.canvas.Size = new System.Drawing.Size(655, 623);
			this.canvas.TabIndex = 0;
			this.canvas.Viewport = null;
			// 
			// linearFractalLibraryBindingSource1
			// 
			this.linearFractalLibraryBindingSource1.DataSource = typeof(Fractals.Data.LinearFractalLibrary);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(808, 627);
			this.Controls.Add(this.controlPanel);
			this.Controls.Add(this.canvas);
			this.Name = "MainForm";
			this.Text = "Fractals";
			this.controlPanel.ResumeLayout(false);
			this.controlPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.fractalDeepSlider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.linearFractalLibraryBindingSource2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.linearFractalLibraryBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.linearFractalLibraryBindingSource1)).EndInit();
			this.ResumeLayout(false);

		}

		private IContainer components;
		private ViewportCanvas canvas;
		private Panel controlPanel;
		private TrackBar fractalDeepSlider;
		private CheckBox drawBaseLinesCheckBox;
		private CheckBox drawDeepestOnlyCheckBox;
		private CheckBox drawCoordinateSurfaceCheckBox;
		private CheckBox drawMouseCoordinateCheckBox;
		private Label label1;
		private Button fractalColorButton;
		private ColorDialog colorDialog;
		private ComboBox fractalsComboBox;
		private BindingSource linearFractalLibraryBindingSource;
		private BindingSource linearFractalLibraryBindingSource2;
		private BindingSource linearFractalLibraryBindingSource1;
		private Label label2;
	}
}
