using System;
namespace CommonHelpers
{
  /// <summary>
  /// Defines a way to parse a possible key entered in the command line of an executed program.
  /// First argument is the switch key.
  /// Optionnally a second argument may tell if the option is mandatory.
  /// Optionally a third argument may tell which kind of value, if any, is associated to the switch.
  /// </summary>
  public class HCmdLineKeyDefinition
  {
    /// <summary>
    /// Returns the recognizable switch key.
    /// </summary>
    public string SwitchKey { get; private set; }
    /// <summary>
    /// True if this switch is required in the command line.
    /// </summary>
    public bool Required { get; private set; }
    /// <summary>
    /// Type of argument associated to the switch, or None if none switch type association required.
    /// </summary>
    public HCmdLineKeyArgumentation Argumentation { get; private set; }
    /// <summary>
    /// Builds a new object not required and no switch association.
    /// </summary>
    /// <param name="switchKey">See SwitchKey.</param>
    public HCmdLineKeyDefinition( String switchKey )
    : this ( switchKey, false )
    {
    }
    /// <summary>
    /// Builds a new object with no switch association.
    /// </summary>
    /// <param name="switchKey">See SwitchKey.</param>
    /// <param name="required">See Required.</param>
    public HCmdLineKeyDefinition( String switchKey, bool required )
    : this( switchKey, required, HCmdLineKeyArgumentation.None )
    {
    }

    /// <summary>
    /// Builds a new object not required.
    /// </summary>
    /// <param name="switchKey">See SwitchKey.</param>
    /// <param name="argumentation">See Argumentation.</param>
    public HCmdLineKeyDefinition( String switchKey, HCmdLineKeyArgumentation argumentation )
    : this( switchKey, false, argumentation )
    {
    }

    /// <summary>
    /// Builds a new object.
    /// </summary>
    /// <param name="switchKey">See SwitchKey.</param>
    /// <param name="required">See Required.</param>
    /// <param name="argumentation">See Argumentation.</param>
    public HCmdLineKeyDefinition( String switchKey, bool required, HCmdLineKeyArgumentation argumentation )
    {
      HArgChecking.VerifyNotNull( switchKey );
      if ( switchKey == "" )
        throw new ArgumentException( "Switch key name for command line parameters parse must not be empty.", nameof( switchKey ) );
      // Keys are rejected rather than trimmed, so a stored key is always exactly the caller's
      // text.
      if ( HString.HasBoundaryWhiteSpace( switchKey ) )
        throw new ArgumentException( "Switch key name for command line parameters parse must not have bound spaces.", nameof( switchKey ) );

      // Properties are assigned only after every check, so an invalid key never produces an
      // instance.
      this.SwitchKey = switchKey;
      this.Required = required;
      this.Argumentation = argumentation;
    }
    /// <summary>
    /// Duplicate this object.
    /// </summary>
    /// <returns>The new instance.</returns>
    public virtual HCmdLineKeyDefinition Duplicate()
    {
      // MemberwiseClone keeps the runtime type, so a derived definition duplicates as its own
      // type. The copy is shallow, which is enough here because the fields are an immutable
      // string, a bool and an enum. A subclass that adds mutable reference fields would share them
      // with the copy unless it overrides this.
      return (HCmdLineKeyDefinition)this.MemberwiseClone();
    }
  } // HCmdLineKeyDefinition
} // CommonHelpers
