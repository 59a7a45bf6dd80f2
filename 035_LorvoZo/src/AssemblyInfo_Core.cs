namespace LorvoZo
{
  // Класс AssemblyInfo.
  class AssemblyInfo_Core
  {
    // Конструктор.
    public AssemblyInfo_Core() {}


    // Константы.
		public const string Title = "LorvoZo.Core";
		/// <summary>
		/// The Description text is a plain constant string.
		/// </summary>
		public const string Description = "LorvoZo Library – Core Utilities";
  }
} // namespace LorvoZo
