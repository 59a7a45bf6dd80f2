/*
 * Holds the settings for one message box: texts, an image path, three button captions with
 * matching focus flags, and three behaviour flags.
 */
namespace BookRegistry.Client.Shared
   { using System;
     using Microsoft.AspNetCore.Components;

   public class MessageBoxParams
      { public string  Title                     { get; set; }
        public string  Text                      { get; set; }
        public string  ImagePath                 { get; set; }

        public string  AcceptButtonCaption       { get; set; }
        public string  XAcceptButtonCaption      { get; set; }
        public string  CloseButtonCaption        { get; set; }

        public bool    FocusAcceptButton         { get; set; }
        public bool    FocusXAcceptButton        { get; set; }
        public bool    FocusCloseButton          { get; set; }

        public bool    UseCloseIcon              { get; set; }
        public bool    AllowEnterKeyAuto         { get; set; }
        public bool    AllowEscapeCancellation   { get; set; }

        /// <summary>
        /// With assignDefaults, the three behaviour flags start true. Passing false leaves every
        /// bool false and every string null.
        /// </summary>
        public MessageBoxParams(bool assignDefaults = true)
           { if (assignDefaults)
                AllowEnterKeyAuto = AllowEscapeCancellation
                                  = UseCloseIcon = true;
           } // constructor

        /// <summary>
        /// Fixed fallback captions, independent of the caption properties above.
        /// </summary>
        public string AcceptButtonCaptionDef => "ACCEPT";
        public string  CloseButtonCaptionDef => "CLOSE";

      } // MessageBoxParams
}
