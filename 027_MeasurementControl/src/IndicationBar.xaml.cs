/*
 * Draws a vertical gauge for one measurement: assigning Value recomputes the heights of the
 * hot-zone, cold-zone and value rectangles as fractions of the parameter's indication range.
 * Changing Parameter alone does not redraw, so the bar refreshes only when Value is next assigned.
 * Without both range limits, all heights stay zero and the gradient background is shown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LorvoZo.Core;

namespace MeasurementControl
{
    internal partial class IndicationBar : UserControl
    {

        /// <summary>
        /// Shared white-black-white gradient, used when no usable indication range exists.
        /// </summary>
        private static readonly LinearGradientBrush _IndicationBarDisabledBrush_ = new LinearGradientBrush(
            new GradientStopCollection {
                new GradientStop(Colors.White, 0),
                new GradientStop(Colors.Black, 0.5),
                new GradientStop(Colors.White, 1)
            }
        );

        private double? _Value_ = null;

        public MeasurementParameter Parameter { get; set; }

        public double? Value {
            get { return _Value_; }
            set {
                // Stored first so that Update reads the new value.
                _Value_ = value;
                Update();
            }
        }
        

        public IndicationBar() {
            InitializeComponent();
        }

        public IndicationBar(MeasurementParameter parameter)
            : this()
        {
            Parameter = parameter;
        }


        private void Update() {
            double hotHeight = 0;                                   // Initialisiert die Variable
            double coldHeight = 0;                                  // Initialisiert die Variable
            double height = 0;                                      // Initialisiert die Variable
            var param = Parameter;
            if (param != null && param.IndicationMinimum.HasValue && param.IndicationMaximum.HasValue) {
                double scaleMinimum = param.IndicationMinimum.Value;
                double scaleMaximum = param.IndicationMaximum.Value;
                // A zero range makes the divisions below NaN or infinite.
                double scaleRange = scaleMaximum - scaleMinimum;
                // The hot zone spans from the critical upper value to the maximum; for example,
                // with a range of 0 to 100 and an upper value of 80, the result is (100 - 80) /
                // 100 = 0.2.
                if (param.CriticalUpperValue.HasValue)
                    hotHeight = (scaleMaximum - param.CriticalUpperValue.Value) / scaleRange;
                // The cold zone spans from the minimum up to the critical lower value, so a lower
                // value of 10 gives 0.1.
                if (param.CriticalLowerValue.HasValue)
                    coldHeight = (param.CriticalLowerValue.Value - scaleMinimum) / scaleRange;
                // A null Value leaves the value bar at zero height.
                if (Value.HasValue)
                    height = ((Value.Value - scaleMinimum) / scaleRange);        // Wert auf die richtige Skalierung umrechnen 
                LorvoZo.XHArith.ConfinePositiveOrZero(ref hotHeight);
                LorvoZo.XHArith.ConfinePositiveOrZero(ref coldHeight);
                LorvoZo.XHArith.ConfinePositiveOrZero(ref height);
                gridContainer.SetValue(Control.BackgroundProperty, Brushes.DimGray);
            }
            else
                gridContainer.SetValue(Control.BackgroundProperty, _IndicationBarDisabledBrush_);
            // The raw fractions are assigned as heights after passing through NotNumberAsZero.
            rectangleHotZone.Height = LorvoZo.XHMath.NotNumberAsZero(hotHeight);
            rectangleColdZone.Height = LorvoZo.XHMath.NotNumberAsZero(coldHeight);
            rectangleValue.Height = LorvoZo.XHMath.NotNumberAsZero(height);
        }
    }
}
