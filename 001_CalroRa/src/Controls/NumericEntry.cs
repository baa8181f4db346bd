using Xamarin.Forms;

namespace CalroRa.Controls
{
    /// <summary>
    /// Entry for a number. NumericValue follows the typed text and is bound two way by default;
    /// NumericValueFormat is the .NET format the value is shown with.
    /// </summary>
    public class NumericEntry : Entry
    {
        public static readonly BindableProperty NumericValueProperty = BindableProperty.Create(nameof(NumericValue), typeof(decimal), typeof(NumericEntry), 0m, BindingMode.TwoWay, propertyChanged: OnNumericValueChanged);

        public decimal NumericValue
        {
            get { return (decimal)GetValue(NumericValueProperty); }
            set { SetValue(NumericValueProperty, value); }
        }

        public string NumericValueFormat { get; set; }

        public NumericEntry()
        {
            Keyboard = Keyboard.Numeric;
            Text = NumericValue.ToString();
            TextChanged += OnTextChanged;
        }

        static void OnNumericValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var entry = (NumericEntry)bindable;
            // Text being typed that already means this value is left as it is, so "2." is not
            // turned into "2" and an emptied entry is not refilled with "0" while the user types.
            decimal typed = 0;
            if ((string.IsNullOrEmpty(entry.Text) || decimal.TryParse(entry.Text, out typed)) && typed == (decimal)newValue)
                return;
            entry.Text = ((decimal)newValue).ToString(entry.NumericValueFormat);
        }

        void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Text that is not a number leaves the value unchanged; an empty entry means 0.
            if (decimal.TryParse(e.NewTextValue, out decimal value))
                NumericValue = value;
            else if (string.IsNullOrEmpty(e.NewTextValue))
                NumericValue = 0;
        }
    }
}
