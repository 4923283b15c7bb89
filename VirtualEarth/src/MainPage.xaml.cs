/*
 * Hosts the map control and loads its content from the server. The constructor stores the request
 * ID and page address. Once the map has loaded, it downloads the map description as XML,
 * deserializes it into a MapDataResult and hands it to MapVisualizer. The map stays collapsed
 * while the download runs, and download or rendering errors appear as a text line above the map.
 */
using System;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using VirtualEarth.Business;
using System.Windows.Browser;

namespace VirtualEarth
{
    public partial class MainPage : UserControl
    {
        
        string requestID=null, pageUri=null;
        MapVisualizer visualizer = null;

        public MainPage()
        {
            InitializeComponent();
        }
        public MainPage(string requestID, string pageUri) : this()
        {
           this.requestID = requestID;
            this.pageUri = pageUri;
            
            InitMap();
        }

        private void InitMap()
        {
            // The request is put off until the map control has loaded.
            map.Loaded += new RoutedEventHandler(map_Loaded);
        }

       
        private void map_Loaded(object sender, RoutedEventArgs e)
        {
            
            WebClient client = new WebClient();
            client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);

            // By default the request goes to the address the application package came from, minus
            // its query. When a page address is given, its query and last path segment are dropped
            // and map.axd is appended, so a page ending in /maps/view.aspx?id=1 leads to a request
            // for /maps/map.axd.
            string url= string.IsNullOrEmpty(Application.Current.Host.Source.Query) ? Application.Current.Host.Source.AbsoluteUri : Application.Current.Host.Source.AbsoluteUri.Replace(Application.Current.Host.Source.Query,"");
            if (!string.IsNullOrEmpty(pageUri))
            {
                Uri uri = new Uri(pageUri);
                string absoluteUri = string.IsNullOrEmpty(uri.Query) ? uri.AbsoluteUri : uri.AbsoluteUri.Replace(uri.Query, "");
                string mapAddr = absoluteUri.Remove(absoluteUri.LastIndexOf('/') + 1, absoluteUri.Length - (absoluteUri.LastIndexOf('/') + 1));
                mapAddr += "map.axd";
                url = mapAddr;

            }
            // The random Rand value makes each request address different, so a cached reply is not
            // reused.
            url += "?RequestID=" + requestID + "&t=result&uri=" + HttpUtility.UrlEncode(pageUri) + "&Rand=" + new Random().Next();
           
            client.DownloadStringAsync(new System.Uri(url));

            map.Visibility = System.Windows.Visibility.Collapsed;
        }
       

        /// <summary>
        /// Splits the layout into a 16-pixel message row above the map's row. Each call adds two
        /// more row definitions.
        /// </summary>
        private void ShowError(string message)
        {
            RowDefinition row = new RowDefinition();
            row.MaxHeight = 16;
            RowDefinition row2 = new RowDefinition();

            LayoutRoot.RowDefinitions.Add(row);
            LayoutRoot.RowDefinitions.Add(row2);

            TextBlock tb = new TextBlock();
            tb.Text = message;
            Grid.SetRow(tb, 0);

            LayoutRoot.Children.Add(tb);

            map.SetValue(Grid.RowProperty, 1);

           

        }

        private void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {

            // Deserialization errors are not caught here; BindMap catches only failures inside
            // Visualize.
            if (e.Error == null)
            {
                XmlSerializer s = new XmlSerializer(typeof(MapEntities.MapDataResult));

                StringReader reader = new StringReader(e.Result);
                MapEntities.MapDataResult mapResult = (MapEntities.MapDataResult)s.Deserialize(reader);
                reader.Close();
                
                BindMap(mapResult);
            }
            else
            {
                ShowError(e.Error.Message);
            }

            // The map is shown again whether or not the download succeeded.
            map.Visibility = System.Windows.Visibility.Visible;
        }

        private void BindMap(MapEntities.MapDataResult result)
        {

            visualizer = new MapVisualizer(map, result);

            try
            {
                visualizer.Visualize();
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }
    }
}
