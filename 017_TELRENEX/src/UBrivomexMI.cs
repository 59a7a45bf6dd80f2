/*
 * Thin forwarders to UBrivomex for menu items addressed by a base id. SetTitle writes to the
 * element whose id ends in Text, Enable and Disable target the id ending in Button, and the
 * remaining methods pass the id unchanged.
 */
using global::System.Net;
using global::System.Net.Http;
using global::Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using global::System.Net.Http.Json;
using Microsoft.AspNetCore.Components;
using CommonHelpers.WASM;

namespace TELRENEX
{
    public static class UBrivomexMI
    {
        public static void SetTitle(string id, string title)
        {
            // For example, SetTitle("Save", t) sets the inner HTML of SaveText.
            UBrivomex.SetInnerHtml(id + "Text", title);
        }

        public static void Enable(string id, bool enable = true)
        {
            UBrivomex.Enable(id + "Button", enable);
        }

        public static void Disable(string id)
        {
            // Same as Enable(id, false), so it also targets the Button element.
            UBrivomex.Enable(id + "Button", false);
        }

        public static void SetVisible(string id, bool visible = true)
        {
            UBrivomex.SetVisible(id, visible);
        }

        public static void Collapse(string id)
        {
            UBrivomex.Collapse(id);
        }

        public static void UseClass(string id, string className, bool use = true)
        {
            UBrivomex.UseClass(id, className, use);
        }

        public static void SetInnerHtml(string id, string innerHTML)
        {
            UBrivomex.SetInnerHtml(id, innerHTML);
        }
    }
}
