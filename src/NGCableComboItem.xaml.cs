/*
 * A selectable tile in the cable picker that shows a caption and an image for one cable group.
 * Releasing the left button over the image raises SelectCable with the group name and caption,
 * then dims and disables the tile. Pressing the button removes the image's bitmap effect and keeps
 * it so that leaving the image can put it back.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Media.Effects;
using System.Windows.Media;

namespace NGCompositeControls
{
    /// <summary>
    /// Interaction logic for NGCableComboItem.xaml
    /// </summary>
    public partial class NGCableComboItem : UserControl
    {
        public delegate void SelectCableDelegate(string groupname, string title);
        public event SelectCableDelegate SelectCable;
        
        private string _GroupName = string.Empty;
        /// <summary>
        /// Effect removed on mouse down, held here so MouseLeave can restore it.
        /// </summary>
        private BitmapEffect _BitmapEffectTemp;
        /// <summary>
        /// True between a button press on the image and the following release.
        /// </summary>
        private bool _IsMousePressed;
        private BitmapImage bi;
        private MemoryStream bitmapStream;

        public NGCableComboItem()
        {
            InitializeComponent();
        }

        public NGCableComboItem(string name, string title, BitmapSource picture)
        {
            InitializeComponent();
            _GroupName = name;
            tbkCaption.Text = title;

            //This code converts the BitmapSource to a BitmapImage
            bitmapStream = new MemoryStream();
            PngBitmapEncoder enc = new PngBitmapEncoder();
            enc.Frames.Add(BitmapFrame.Create(picture));
            enc.Save(bitmapStream);
            // Save leaves the position at the end, so the stream is rewound before the image reads
            // it.
            bitmapStream.Seek(0, SeekOrigin.Begin);
            bi = new BitmapImage();
            bi.BeginInit();
            bi.StreamSource = bitmapStream;
            bi.EndInit();
            imgCableImage.Source = bi;
        }

        private void imgCableImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Reports the group key and the caption shown; the tile then drops to 0.7 opacity and
            // disables itself.
            SelectCable(_GroupName, tbkCaption.Text);
            _IsMousePressed = false;
            this.Opacity = 0.7;
            this.IsEnabled = false;
        }

        private void imgCableImage_MouseEnter(object sender, MouseEventArgs e)
        {
            tbkCaption.Foreground = Brushes.DodgerBlue;
            // MouseLeave may have restored the effect while the button was still held, so
            // re-entering clears it again.
            if (_IsMousePressed) { imgCableImage.BitmapEffect = null; }
        }

        private void imgCableImage_MouseLeave(object sender, MouseEventArgs e)
        {
            if (_BitmapEffectTemp != null) { imgCableImage.BitmapEffect = _BitmapEffectTemp; }
            tbkCaption.Foreground = Brushes.Black;
        }

        private void imgCableImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _BitmapEffectTemp = imgCableImage.BitmapEffect;
            imgCableImage.BitmapEffect = null;
            _IsMousePressed = true;
        }
    }
}
