/*
 * Defines the shortcut-property contract that HShellLinkProperties both implements and forwards
 * to. The forwarding target is a type named CommonHelpers.SysHelpers_ShellLinkProperties, loaded
 * by reflection and cast to this interface. Because the contract extends IDisposable, the wrapper
 * can dispose it.
 */
using System;


namespace CommonHelpers
{
  //===========================================================================
  // [ShellLinkProperties @ NoPCL(+); NoCore/CommonHelpers.Sys(+); NoWasm/SysHelpers_ShellLinkProperties(0)]
  public interface ISysHelpers_ShellLinkProperties : IDisposable
  {
    // ************************** External Access ****************************
    //<ISysHelpers_ShellLinkProperties.Properties>
    String Arguments { get; set; }
    String Description { get; set; }
    UInt16 Hotkey { get; set; }
    String Path { get; set; }
    String DisplayName { get; set; }
    Int32  ShowCmd { get; set; }
    String WorkingDirectory { get; set; }
    //</ISysHelpers_ShellLinkProperties.Properties>

    //<ISysHelpers_ShellLinkProperties.Methods>
    String GetIconLocation(out Int32 index);
    void   SetIconLocation(String path, Int32 index);
    /// <summary>
    /// The special properties come back through the out parameter; Save accepts null for them.
    /// </summary>
    void   Load(String filePath, out HShellLinkSpecialProps specialProps);
    void   Save(String filePath, [HOptional] HShellLinkSpecialProps specialProps);
    //</ISysHelpers_ShellLinkProperties.Methods>
  } // End of interface ISysHelpers_ShellLinkProperties
}
