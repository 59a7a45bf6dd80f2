using System.Windows;

// The theme dictionary (Themes/Generic.xaml) is in this assembly: the busy-overlay templates that
// XHResourceKeys names are found there by their ComponentResourceKey.
[assembly: ThemeInfo( ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly )]
