/*
 * Validation callback signatures for text, a selected index and an optional GUID, each returning a
 * string.
 */
using System;

namespace BookRegistry.Client.Shared
{
    public delegate string InputValidationCallback_Text(string text);
    public delegate string InputValidationCallback_SelectedIdx(int index);
    public delegate string InputValidationCallback_SelectedGuid(Guid? id);
}
