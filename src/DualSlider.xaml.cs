/*
 * Combines two sliders, LowerSlider and UpperSlider, into one range control. Minimum, Maximum,
 * ValueMin, ValueMax, the colours and a highlighted segment are exposed as dependency properties.
 * OnPropertyChanged sends each relevant change to one of three updates: UpdateOrientation for
 * layout and thumb shapes, UpdateMinOffset/UpdateMaxOffset for the gradient fractions, and
 * UpdateSegmentGridLengths for the segment column weights and the segment's own gradient
 * fractions. The derived values are stored in further dependency properties that have only private
 * wrappers. root_Loaded runs the orientation and segment updates, and each slider's ValueChanged
 * handler recomputes its matching offset.
 */
namespace Rendario.Applications.Perseus.Common.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// Interaction logic for DualSlider.xaml
    /// </summary>
    public partial class DualSlider : UserControl
    {
        /// <summary>
        /// Minimum and Maximum set the scale that every offset and segment fraction is measured on.
        /// Changing either one recomputes both gradient offsets and the segment weights.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(DualSlider), new FrameworkPropertyMetadata { DefaultValue = 0.0, DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(DualSlider), new FrameworkPropertyMetadata { DefaultValue = 1.0, DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
        /// <summary>
        /// ValueMin and ValueMax bind two-way by default and update the source on every change, so
        /// a binding without an explicit Mode still writes slider movements back.
        /// </summary>
        public static readonly DependencyProperty ValueMinProperty = DependencyProperty.Register("ValueMin", typeof(double), typeof(DualSlider), new FrameworkPropertyMetadata { DefaultValue = 0.0, BindsTwoWayByDefault = true, DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
        public static readonly DependencyProperty ValueMaxProperty = DependencyProperty.Register("ValueMax", typeof(double), typeof(DualSlider), new FrameworkPropertyMetadata { DefaultValue = 1.0, BindsTwoWayByDefault = true, DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
        /// <summary>
        /// GradientMin and GradientMax are values on the Minimum..Maximum scale. UpdateMinOffset
        /// and UpdateMaxOffset turn them into the fractions stored in MinOffset and MaxOffset.
        /// </summary>
        public static readonly DependencyProperty GradientMinProperty = DependencyProperty.Register("GradientMin", typeof(double), typeof(DualSlider), new FrameworkPropertyMetadata { DefaultValue = 0.0, DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
        public static readonly DependencyProperty GradientMaxProperty = DependencyProperty.Register("GradientMax", typeof(double), typeof(DualSlider), new FrameworkPropertyMetadata { DefaultValue = 1.0, DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
        /// <summary>
        /// A change of Orientation triggers UpdateOrientation, which also rewrites IsHorizontal and
        /// IsVertical.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(DualSlider), new UIPropertyMetadata(Orientation.Horizontal));
        public static readonly DependencyProperty SmallChangeProperty = DependencyProperty.Register("SmallChange", typeof(double), typeof(DualSlider), new UIPropertyMetadata(1.0));
        public static readonly DependencyProperty LargeChangeProperty = DependencyProperty.Register("LargeChange", typeof(double), typeof(DualSlider), new UIPropertyMetadata(10.0));
        /// <summary>
        /// These flags are derived and written by UpdateOrientation. Their defaults (false, true)
        /// agree with the default Horizontal orientation, so they are consistent before the first
        /// update.
        /// </summary>
        public static readonly DependencyProperty IsVerticalProperty = DependencyProperty.Register("IsVertical", typeof(bool), typeof(DualSlider), new UIPropertyMetadata(false));
        public static readonly DependencyProperty IsHorizontalProperty = DependencyProperty.Register("IsHorizontal", typeof(bool), typeof(DualSlider), new UIPropertyMetadata(true));
        /// <summary>
        /// Computed fractions written by UpdateMinOffset and UpdateMaxOffset. They are not clamped,
        /// so they can fall outside 0..1.
        /// </summary>
        public static readonly DependencyProperty MinOffsetProperty = DependencyProperty.Register("MinOffset", typeof(double), typeof(DualSlider), new UIPropertyMetadata(0.0));
        public static readonly DependencyProperty MaxOffsetProperty = DependencyProperty.Register("MaxOffset", typeof(double), typeof(DualSlider), new UIPropertyMetadata(1.0));
        public static readonly DependencyProperty ValueMinColorProperty = DependencyProperty.Register("ValueMinColor", typeof(System.Windows.Media.Color), typeof(DualSlider), new UIPropertyMetadata(System.Windows.Media.Colors.Black));
        public static readonly DependencyProperty ValueMaxColorProperty = DependencyProperty.Register("ValueMaxColor", typeof(System.Windows.Media.Color), typeof(DualSlider), new UIPropertyMetadata(System.Windows.Media.Colors.White));
        public static readonly DependencyProperty SegmentVisibleProperty = DependencyProperty.Register("SegmentVisible", typeof(bool), typeof(DualSlider), new UIPropertyMetadata(false));
        public static readonly DependencyProperty SegmentMinColorProperty = DependencyProperty.Register("SegmentMinColor", typeof(System.Windows.Media.Color), typeof(DualSlider), new UIPropertyMetadata(System.Windows.Media.Colors.Blue));
        public static readonly DependencyProperty SegmentMaxColorProperty = DependencyProperty.Register("SegmentMaxColor", typeof(System.Windows.Media.Color), typeof(DualSlider), new UIPropertyMetadata(System.Windows.Media.Colors.Green));
        /// <summary>
        /// SegmentMin and SegmentMax mark the highlighted segment on the Minimum..Maximum scale.
        /// SegmentGradientMin and SegmentGradientMax are measured relative to that segment, not to
        /// the whole range.
        /// </summary>
        public static readonly DependencyProperty SegmentMinProperty = DependencyProperty.Register("SegmentMin", typeof(double), typeof(DualSlider), new UIPropertyMetadata(0.0));
        public static readonly DependencyProperty SegmentMaxProperty = DependencyProperty.Register("SegmentMax", typeof(double), typeof(DualSlider), new UIPropertyMetadata(1.0));
        public static readonly DependencyProperty SegmentGradientMinProperty = DependencyProperty.Register("SegmentGradientMin", typeof(double), typeof(DualSlider), new UIPropertyMetadata(0.0));
        public static readonly DependencyProperty SegmentGradientMaxProperty = DependencyProperty.Register("SegmentGradientMax", typeof(double), typeof(DualSlider), new UIPropertyMetadata(1.0));
        /// <summary>
        /// Star weights for the three columns around the highlighted segment;
        /// UpdateSegmentGridLengths rewrites all three so they sum to 10.
        /// </summary>
        public static readonly DependencyProperty SegmentMinGridLengthProperty = DependencyProperty.Register("SegmentMinGridLength", typeof(GridLength), typeof(DualSlider), new UIPropertyMetadata(new GridLength(4.0, GridUnitType.Star)));
        public static readonly DependencyProperty SegmentMaxGridLengthProperty = DependencyProperty.Register("SegmentMaxGridLength", typeof(GridLength), typeof(DualSlider), new UIPropertyMetadata(new GridLength(4.0, GridUnitType.Star)));
        public static readonly DependencyProperty SegmentCentralGridLengthProperty = DependencyProperty.Register("SegmentCentralGridLength", typeof(GridLength), typeof(DualSlider), new UIPropertyMetadata(new GridLength(2.0, GridUnitType.Star)));
        /// <summary>
        /// Written by UpdateSegmentGridLengths as unclamped fractions of SegmentMin..SegmentMax.
        /// </summary>
        public static readonly DependencyProperty SegmentMinOffsetProperty = DependencyProperty.Register("SegmentMinOffset", typeof(double), typeof(DualSlider), new UIPropertyMetadata(0.0));
        public static readonly DependencyProperty SegmentMaxOffsetProperty = DependencyProperty.Register("SegmentMaxOffset", typeof(double), typeof(DualSlider), new UIPropertyMetadata(1.0));

        /// <summary>
        /// Constructor
        /// </summary>
        public DualSlider()
        {
            // Must run first, because it creates UpperSlider, LowerSlider and ContentGrid, which
            // the update methods dereference.
            InitializeComponent();
            /// Set default values (coludnt get default values to work with
            /// differing different assemblies - hence used Colors static class)
            ValueMinColor = System.Windows.Media.Colors.Black;

            Loaded += new RoutedEventHandler(DualSlider_Loaded);
        }

        private void DualSlider_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Range minimum property
        /// </summary>
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Range maximum property
        /// </summary>
        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Lower value property
        /// </summary>
        public double ValueMin
        {
            get { return (double)GetValue(ValueMinProperty); }
            set { SetValue(ValueMinProperty, value); }
        }

        /// <summary>
        /// Upper value property
        /// </summary>
        public double ValueMax
        {
            get { return (double)GetValue(ValueMaxProperty); }
            set { SetValue(ValueMaxProperty, value); }
        }

        public double GradientMin
        {
            get { return (double)GetValue(GradientMinProperty); }
            set { SetValue(GradientMinProperty, value); }
        }

        public double GradientMax
        {
            get { return (double)GetValue(GradientMaxProperty); }
            set { SetValue(GradientMaxProperty, value); }
        }

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public double SmallChange
        {
            get { return (double)GetValue(SmallChangeProperty); }
            set { SetValue(SmallChangeProperty, value); }
        }

        public double LargeChange
        {
            get { return (double)GetValue(LargeChangeProperty); }
            set { SetValue(LargeChangeProperty, value); }
        }
    
        #region PropertyChanged Event

        /// <summary>
        /// The base call runs first so normal dependency-property handling completes before derived
        /// values are recomputed. Changes to ValueMin, ValueMax, the colours or SegmentVisible
        /// match none of the tests below and recompute nothing.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == OrientationProperty)
            {
                UpdateOrientation();
            }
            if (e.Property == GradientMinProperty)
            {
                UpdateMinOffset();
            }
            if (e.Property == GradientMaxProperty)
            {
                UpdateMaxOffset();
            }
            // A range change invalidates every fraction, because all of them divide by Maximum -
            // Minimum.
            if (e.Property == MinimumProperty || e.Property == MaximumProperty)
            {
                UpdateMinOffset();
                UpdateMaxOffset();
                UpdateSegmentGridLengths();
            }
            // Segment edge and segment gradient changes only affect the segment columns and
            // segment offsets. The whole-range MinOffset and MaxOffset do not depend on them.
            if (e.Property == SegmentMinProperty || e.Property == SegmentMaxProperty
                || e.Property == SegmentGradientMinProperty || e.Property == SegmentGradientMaxProperty)
            {
                UpdateSegmentGridLengths();
            }
        }

        /// <summary>
        /// Applies the current Orientation to the layout in this order: flags, slider margins and
        /// alignment, the content grid's size, then thumb shapes and offsets.
        /// </summary>
        private void UpdateOrientation()
        {
            // Both flags are recomputed from Orientation, so any value set directly on
            // IsHorizontal or IsVertical is overwritten on the next orientation update.
            IsHorizontal = (Orientation == Orientation.Horizontal);
            IsVertical = (Orientation == Orientation.Vertical);
            // The 10-unit margin sits at opposite ends. In horizontal mode UpperSlider is inset on
            // the left and LowerSlider on the right. In vertical mode UpperSlider is inset at the
            // bottom and LowerSlider at the top.
            UpperSlider.Margin = (IsHorizontal) ? new Thickness(10, 0, 0, 0):new Thickness(0, 0, 0, 10);
            LowerSlider.Margin = (IsHorizontal) ? new Thickness(0, 0, 10, 0):new Thickness(0, 10, 0, 0);
            // Only the cross-axis alignment is set here. The other alignment keeps whatever value
            // it already had, including one set under an earlier orientation.
            if (IsHorizontal)
            {
                UpperSlider.VerticalAlignment = VerticalAlignment.Center;
                LowerSlider.VerticalAlignment = VerticalAlignment.Center;
            }
            else
            {
                UpperSlider.HorizontalAlignment = HorizontalAlignment.Center;
                LowerSlider.HorizontalAlignment = HorizontalAlignment.Center;
            }
            // ContentGrid's cross-axis size is pinned to the control's current actual size, and
            // the long axis is reset to NaN, meaning automatic sizing. Before the first layout
            // pass ActualWidth and ActualHeight are 0, so the pinned size would be 0.
            if (IsVertical)
            {
                ContentGrid.Width = ActualWidth;
                ContentGrid.Height = double.NaN;
            }
            else
            {
                ContentGrid.Height = ActualHeight;
                ContentGrid.Width = double.NaN;
            }
            // The thumb geometry depends on the same actual size, and the offsets are refreshed
            // after the layout switch.
            UpdateThumbs();
            UpdateMinOffset();
            UpdateMaxOffset();
        }

        /// <summary>
        /// Rebuilds the thumb outlines of both sliders to fit the control's cross-axis size. It
        /// looks up each slider's PART_Track and does nothing unless both are found, which requires
        /// both slider templates to be applied.
        /// </summary>
        private void UpdateThumbs()
        {
            Track lowerTrack = LowerSlider.Template.FindName("PART_Track", LowerSlider) as Track;
            Track upperTrack = UpperSlider.Template.FindName("PART_Track", UpperSlider) as Track;
            if (lowerTrack != null && upperTrack != null)
            {
                double thumbLongSide;
                if (IsHorizontal)
                {
                    // The thumb's long side runs across the track, so it follows the height in
                    // horizontal mode and the width in vertical mode, minus 3. For ActualHeight 23
                    // the long side is 20, and every shape below spans y from -10 to 10.
                    thumbLongSide = ActualHeight - 3;
                }
                else
                {
                    thumbLongSide = ActualWidth - 3;
                }
                
                // The background is a 10-wide rounded rectangle centred on the origin, with x from
                // -5 to 5 and 1-unit arcs at the corners. Its segments are created unstroked, so
                // it only fills.
                PathGeometry backgroundGeometry = new PathGeometry();
                PathFigureCollection figures = new PathFigureCollection();
                PathFigure figure = new PathFigure();
                figure.StartPoint = new Point(-5, -(thumbLongSide / 2 - 1));
                figure.Segments.Add(new ArcSegment(new Point(-4, -thumbLongSide / 2), new Size(1, 1), 0, false, SweepDirection.Clockwise, false));
                figure.Segments.Add(new LineSegment(new Point(4, -thumbLongSide / 2), false));
                figure.Segments.Add(new ArcSegment(new Point(5, -(thumbLongSide / 2 - 1)), new Size(1, 1), 0, false, SweepDirection.Clockwise, false));
                figure.Segments.Add(new LineSegment(new Point(5, thumbLongSide / 2 - 1), false));
                figure.Segments.Add(new ArcSegment(new Point(4, thumbLongSide / 2), new Size(1, 1), 0, false, SweepDirection.Clockwise, false));
                figure.Segments.Add(new LineSegment(new Point(-4, thumbLongSide / 2), false));
                figure.Segments.Add(new ArcSegment(new Point(-5, thumbLongSide / 2 - 1), new Size(1, 1), 0, false, SweepDirection.Clockwise, false));
                figure.IsClosed = true;
                figures.Add(figure);
                backgroundGeometry.Figures = figures;

                // The inner border is a plain rectangle inset by 1 on every side: x from -4 to 4
                // and y within ±(long side / 2 - 1). It is stroked.
                PathGeometry innerBorderGeometry = new PathGeometry();
                figures = new PathFigureCollection();
                figure = new PathFigure();
                figure.StartPoint = new Point(-4, -(thumbLongSide / 2 - 1));
                figure.Segments.Add(new LineSegment(new Point(4, -(thumbLongSide / 2 - 1)), true));
                figure.Segments.Add(new LineSegment(new Point(4, thumbLongSide / 2 - 1), true));
                figure.Segments.Add(new LineSegment(new Point(-4, thumbLongSide / 2 - 1), true));
                figure.IsClosed = true;
                figures.Add(figure);
                innerBorderGeometry.Figures = figures;

                // The outer border repeats the background's rounded outline, this time with every
                // segment stroked.
                PathGeometry outerBorderGeometry = new PathGeometry();
                figures = new PathFigureCollection();
                figure = new PathFigure();
                figure.StartPoint = new Point(-5, -(thumbLongSide / 2 - 1));
                figure.Segments.Add(new ArcSegment(new Point(-4, -thumbLongSide / 2), new Size(1, 1), 0, false, SweepDirection.Clockwise, true));
                figure.Segments.Add(new LineSegment(new Point(4, -thumbLongSide / 2), true));
                figure.Segments.Add(new ArcSegment(new Point(5, -(thumbLongSide / 2 - 1)), new Size(1, 1), 0, false, SweepDirection.Clockwise, true));
                figure.Segments.Add(new LineSegment(new Point(5, thumbLongSide / 2 - 1), true));
                figure.Segments.Add(new ArcSegment(new Point(4, thumbLongSide / 2), new Size(1, 1), 0, false, SweepDirection.Clockwise, true));
                figure.Segments.Add(new LineSegment(new Point(-4, thumbLongSide / 2), true));
                figure.Segments.Add(new ArcSegment(new Point(-5, thumbLongSide / 2 - 1), new Size(1, 1), 0, false, SweepDirection.Clockwise, true));
                figure.IsClosed = true;
                figures.Add(figure);
                outerBorderGeometry.Figures = figures;

                // The same three geometry instances are assigned to both thumbs. The thumb
                // template is expected to contain Path parts named Background, InnerBorder and
                // OuterBorder.
                var thumb = lowerTrack.Thumb;
                var background = thumb.Template.FindName("Background", thumb) as Path;
                var innerBorder = thumb.Template.FindName("InnerBorder", thumb) as Path;
                var outerBorder = thumb.Template.FindName("OuterBorder", thumb) as Path;
                background.Data = backgroundGeometry;
                innerBorder.Data = innerBorderGeometry;
                outerBorder.Data = outerBorderGeometry;

                thumb = upperTrack.Thumb;
                background = thumb.Template.FindName("Background", thumb) as Path;
                innerBorder = thumb.Template.FindName("InnerBorder", thumb) as Path;
                outerBorder = thumb.Template.FindName("OuterBorder", thumb) as Path;
                background.Data = backgroundGeometry;
                innerBorder.Data = innerBorderGeometry;
                outerBorder.Data = outerBorderGeometry;

            }
        }

        public bool IsVertical
        {
            get { return (bool)GetValue(IsVerticalProperty); }
            set { SetValue(IsVerticalProperty, value); }
        }



        public bool IsHorizontal
        {
            get { return (bool)GetValue(IsHorizontalProperty); }
            set { SetValue(IsHorizontalProperty, value); }
        }

        /// <summary>
        /// Runs once the control has loaded, when actual sizes and applied templates exist, so the
        /// orientation layout, thumbs and segment columns get their first real values.
        /// </summary>
        private void root_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateOrientation();
            UpdateSegmentGridLengths();
        }

        /// <summary>
        /// Recomputes MinOffset when the lower slider moves. The result depends on GradientMin and
        /// the range, not on the slider's new value.
        /// </summary>
        private void LowerSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            UpdateMinOffset();
        }

        /// <summary>
        /// MinOffset is GradientMin's position as a fraction of Minimum..Maximum. With range 0..200
        /// and GradientMin 50 it is (50 - 0) / 200 = 0.25. A GradientMin of 250 gives 1.25, since
        /// nothing clamps it.
        /// </summary>
        private void UpdateMinOffset()
        {
            // An empty range (Minimum equal to Maximum) would divide by zero and give infinity or
            // NaN, so the offset falls back to 0.
            if (Minimum != Maximum)
            {
                MinOffset = (GradientMin - Minimum) / (Maximum - Minimum);
            }
            else
            {
                MinOffset = 0;
            }
        }

        private void UpperSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            UpdateMaxOffset();
        }

        /// <summary>
        /// Performs the same computation for GradientMax: range 0..200 with GradientMax 150 gives
        /// 0.75. The empty-range fallback is also 0, so in that case both offsets are 0.
        /// </summary>
        private void UpdateMaxOffset()
        {
            if (Minimum != Maximum)
            {
                MaxOffset = (GradientMax - Minimum) / (Maximum - Minimum);
            }
            else
            {
                MaxOffset = 0;
            }
        }

        /// <summary>
        /// The wrapper is private, but the value stays readable through the public
        /// MinOffsetProperty field, for example from XAML bindings.
        /// </summary>
        private double MinOffset
        {
            get { return (double)GetValue(MinOffsetProperty); }
            set { SetValue(MinOffsetProperty, value); }
        }

        private double MaxOffset
        {
            get { return (double)GetValue(MaxOffsetProperty); }
            set { SetValue(MaxOffsetProperty, value); }
        }

        public System.Windows.Media.Color ValueMinColor
        {
            get { return (System.Windows.Media.Color)GetValue(ValueMinColorProperty); }
            set { SetValue(ValueMinColorProperty, value); }
        }

        public System.Windows.Media.Color ValueMaxColor
        {
            get { return (System.Windows.Media.Color)GetValue(ValueMaxColorProperty); }
            set { SetValue(ValueMaxColorProperty, value); }
        }

        public bool SegmentVisible
        {
            get { return (bool)GetValue(SegmentVisibleProperty); }
            set { SetValue(SegmentVisibleProperty, value); }
        }

        public System.Windows.Media.Color SegmentMinColor
        {
            get { return (System.Windows.Media.Color)GetValue(SegmentMinColorProperty); }
            set { SetValue(SegmentMinColorProperty, value); }
        }

        public System.Windows.Media.Color SegmentMaxColor
        {
            get { return (System.Windows.Media.Color)GetValue(SegmentMaxColorProperty); }
            set { SetValue(SegmentMaxColorProperty, value); }
        }

        public double SegmentMin
        {
            get { return (double)GetValue(SegmentMinProperty); }
            set { SetValue(SegmentMinProperty, value); }
        }

        public double SegmentMax
        {
            get { return (double)GetValue(SegmentMaxProperty); }
            set { SetValue(SegmentMaxProperty, value); }
        }

        public double SegmentGradientMin
        {
            get { return (double)GetValue(SegmentGradientMinProperty); }
            set { SetValue(SegmentGradientMinProperty, value); }
        }

        public double SegmentGradientMax
        {
            get { return (double)GetValue(SegmentGradientMaxProperty); }
            set { SetValue(SegmentGradientMaxProperty, value); }
        }

        /// <summary>
        /// Converts the segment into three star weights summing to 10 for the columns before,
        /// inside and after it. It then locates the segment gradient within the segment.
        /// </summary>
        private void UpdateSegmentGridLengths()
        {
            double segmentMinOffset, segmentMaxOffset;
            // With an empty range both fractions are 0, giving weights 0, 10 and 0, so the whole
            // weight goes to SegmentMaxGridLength.
            if (Maximum != Minimum)
            {
                segmentMinOffset = Math.Clamp((SegmentMin - Minimum) / (Maximum - Minimum), 0, 1);
                segmentMaxOffset = Math.Clamp((SegmentMax - Minimum) / (Maximum - Minimum), segmentMinOffset, 1);
            }
            else
            {
                segmentMinOffset = 0;
                segmentMaxOffset = 0;
            }

            // With range 0..100 and segment 20..70, the fractions are 0.2 and 0.7, giving weights
            // 2, 3 and 5. The fractions are kept within 0..1 and in order, so a segment reaching
            // outside the range, or a SegmentMin above SegmentMax, gives no negative weight, which
            // GridLength would reject with an exception.
            SegmentMinGridLength = new GridLength(10 * segmentMinOffset, GridUnitType.Star);
            SegmentMaxGridLength = new GridLength(10 * (1 - segmentMaxOffset),GridUnitType.Star);
            SegmentCentralGridLength = new GridLength(10 * (segmentMaxOffset - segmentMinOffset), GridUnitType.Star);
            // SegmentMinOffset and SegmentMaxOffset place SegmentGradientMin and
            // SegmentGradientMax within SegmentMin..SegmentMax, unclamped. With segment 20..70 and
            // segment gradient 30..60 they are 0.2 and 0.8. An empty segment falls back to 0 for
            // both.
            if (SegmentMax != SegmentMin)
            {
                SegmentMinOffset = (SegmentGradientMin - SegmentMin) / (SegmentMax - SegmentMin);
                SegmentMaxOffset = (SegmentGradientMax - SegmentMin) / (SegmentMax - SegmentMin);
            }
            else
            {
                SegmentMinOffset = 0;
                SegmentMaxOffset = 0;
            }
        }

        // Segment edges
        private GridLength SegmentMinGridLength
        {
            get { return (GridLength)GetValue(SegmentMinGridLengthProperty); }
            set { SetValue(SegmentMinGridLengthProperty, value); }
        }

        private GridLength SegmentMaxGridLength
        {
            get { return (GridLength)GetValue(SegmentMaxGridLengthProperty); }
            set { SetValue(SegmentMaxGridLengthProperty, value); }
        }

        private GridLength SegmentCentralGridLength
        {
            get { return (GridLength)GetValue(SegmentCentralGridLengthProperty); }
            set { SetValue(SegmentCentralGridLengthProperty, value); }
        }

        private double SegmentMinOffset
        {
            get { return (double)GetValue(SegmentMinOffsetProperty); }
            set { SetValue(SegmentMinOffsetProperty, value); }
        }

        private double SegmentMaxOffset
        {
            get { return (double)GetValue(SegmentMaxOffsetProperty); }
            set { SetValue(SegmentMaxOffsetProperty, value); }
        }

        #endregion
    }
}
