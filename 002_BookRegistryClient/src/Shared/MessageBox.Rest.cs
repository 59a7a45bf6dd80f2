using System.Threading.Tasks;
using TELRENEX;

namespace BookRegistry.Client.Shared
{
    // The members of MessageBox (016 Shared/MessageBox.razor.cs) that its code uses and nobody
    // holds; the markup is Shared/MessageBox.razor beside this file.
    public partial class MessageBox
    {
        /// <summary>
        /// Title of the boxes that are given none: the application's name.
        /// </summary>
        public static string SystemTitle => UProgram.ApplicationName ?? "Message";

        /// <summary>
        /// Line break in box texts; the text element keeps line breaks (white-space: pre-line).
        /// </summary>
        public static string NwLn => "\n";

        /// <summary>
        /// Folder of wwwroot that holds the box images (Information.svg, Error.svg, …).
        /// </summary>
        public static string ResourcesFolder => "images";

        /// <summary>
        /// Closes an open box as not accepted, which completes its pending show.
        /// </summary>
        public Task CloseAsync() => ReceiveMessageBoxResultAsync(MessageBoxResult.NotAccepted);
    }
}
