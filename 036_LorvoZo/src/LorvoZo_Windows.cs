using System.Windows;

namespace LorvoZo
{
    /// <summary>
    /// Вспомогательный класс для пакета Xe-H для Windows.
    /// </summary>
    public static class LorvoZo_Windows
    {
        /// <summary>
        /// Предназачено для использования только в коде, исключённом для исполнения компилятором при 'неотладочной' конфигурации.
        /// </summary>
        public const bool IsDebugConfiguration = true;

        /// <summary>
        /// Предназачено для использования только в коде, исключённом для исполнения компилятором при 'отладочной' конфигурации.
        /// </summary>
        public const bool IsReleaseConfiguration = false;


        /// <summary>
        /// Обеспечивает доступ к пакету. При первом вызове запускает пакет. Повторные вызовы - ничего не делают.
        /// В рамках исполнения этого метода статические поля будут иметь инициализированные значения независимо от 'происходящего' вызывается ли он неявно из другого статического метода.
        /// </summary>
        public static void Access()
        {
        }

        /// <summary>
        /// 'Бэкдор' для IsDebugConfiguration, чтоб не использовать прагму.
        /// </summary>
        public static bool GetIsDebugConfiguration() { return IsDebugConfiguration; }

        /// <summary>
        /// 'Бэкдор' для IsReleaseConfiguration, чтоб не использовать прагму.
        /// </summary>
        public static bool GetIsReleaseConfiguration() { return IsReleaseConfiguration; }

        /// <summary>
        /// The static constructor chains to LorvoZo_Core.Access, so opening this package first
        /// opens the core one. Access itself is empty; calling it only forces this static
        /// constructor to have run.
        /// </summary>
        static LorvoZo_Windows() { LorvoZo_Core.Access(); }
    }
}
