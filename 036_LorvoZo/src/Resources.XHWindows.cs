using System.Reflection;
using System.Windows;

namespace LorvoZo
{
    /// <summary>
    /// Класс-контейнер ключей ресурсов.
    /// </summary>
    public static class XHResourceKeys
    {
        /// <summary>
        /// Ключ стиля, преобразующего значение 'свойство 'IsBusy' == true' к невидимости элемента при значении 'false' и к disabled-состоянию при 'true.
        /// </summary>
        public static ComponentResourceKey BusyAsDisabledStyle { get { return XHWinResources.CreateKey(MethodInfo.GetCurrentMethod()); } }

        /// <summary>
        /// Ключ привязки, инвертирующей значение свойства 'IsBusy'.
        /// </summary>
        public static ComponentResourceKey BusyAsFalseBinding { get { return XHWinResources.CreateKey(MethodInfo.GetCurrentMethod()); } }

        /// <summary>
        /// Ключ шаблона наложения в занятом состоянии без плавного появления. При нажатии инвертирует значение свойства 'IsBusy'.
        /// </summary>
        public static ComponentResourceKey BusyOverlayDataTemplate { get { return XHWinResources.CreateKey(MethodInfo.GetCurrentMethod()); } }

        /// <summary>
        /// Ключ шаблона наложения в занятом состоянии без плавного появления. Значение свойства 'IsBusy' инвертируется при нажатии или перетаскивании наложения, но если было только перетаскивание, то следующее нажатие не вызывает смену 'IsBusy'.
        /// </summary>
        public static ComponentResourceKey BusyOverlayMovableDataTemplate { get { return XHWinResources.CreateKey(MethodInfo.GetCurrentMethod()); } }

        /// <summary>
        /// Ключ шаблона наложения в занятом состоянии без плавного появления. При нажатии инвертирует значение свойства 'IsBusy', и делает это ДО появления индикатора ожидания.
        /// </summary>
        public static ComponentResourceKey BusyOverlayInstantDataTemplate { get { return XHWinResources.CreateKey(MethodInfo.GetCurrentMethod()); } }

        /// <summary>
        /// Ключ шаблона наложения в занятом состоянии без плавного появления. Значение свойства 'IsBusy' инвертируется при нажатии или перетаскивании наложения до появления индикатора ожидания, но если было только перетаскивание, то следующее нажатие не вызывает смену 'IsBusy'.
        /// </summary>
        public static ComponentResourceKey BusyOverlayInstantMovableDataTemplate { get { return XHWinResources.CreateKey(MethodInfo.GetCurrentMethod()); } }

        /// <summary>
        /// Ключ шаблона наложения в занятом состоянии с плавным появлением. Устаревшее поименование, будет удалено в будущей версии Xe-H.
        /// </summary>
        public static ComponentResourceKey GradualBusyOverlayDataTemplate { get { return XHWinResources.CreateKey(MethodInfo.GetCurrentMethod()); } }

        /// <summary>
        /// Ключ шаблона наложения в занятом состоянии без плавного появления (вариант шаблона, используемого в стиле 'Busy', вынесенный в ресурс).
        /// </summary>
        public static ComponentResourceKey SimpleBusyOverlayDataTemplate { get { return XHWinResources.CreateKey(MethodInfo.GetCurrentMethod()); } }

        /// <summary>
        /// Ключ шаблона индикатора в занятом состоянии, состоящего из 8 точек, которые проявляются последовательно.
        /// </summary>
        public static ComponentResourceKey LittleBusyOverlayDataTemplate { get { return XHWinResources.CreateKey(MethodInfo.GetCurrentMethod()); } }

        /// <summary>
        /// Ключ шаблона наложения в занятом состоянии без плавного появления. Ведёт себя как с режимом курора 'Wait'.
        /// </summary>
        public static ComponentResourceKey WaitCursorBusyOverlayDataTemplate { get { return XHWinResources.CreateKey(MethodInfo.GetCurrentMethod()); } }

        /// <summary>
        /// Touching any key first runs LorvoZo_Windows.Access, so the package's static setup is
        /// done before a key is built. Each key comes from MethodInfo.GetCurrentMethod inside its
        /// own getter, so the key follows the property; renaming a property changes its key, and
        /// any XAML resource defined under the old key stops resolving.
        /// </summary>
        static XHResourceKeys() { LorvoZo_Windows.Access(); }
    }
}
