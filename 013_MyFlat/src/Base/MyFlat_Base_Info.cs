using System;

namespace MyFlat.Base
{
	public static partial class MyFlat_Base_Info
	{
		/// <summary>
		/// Имя сборки.
		/// </summary>
		public const string AssemblyName = @"MyFlat.Base";
		/// <summary>
		/// Имя модуля.
		/// </summary>
		public const string ModuleName = @"MyFlat.Base.dll";
		/// <summary>
		/// Название программного продукта.
		/// </summary>
		public const string ProductTitle = @"MyFlat application";
		/// <summary>
		/// Идентификатор сборки (версии).
		/// </summary>
		public const string VersionString = @"2021.01.18.0";
		/// <summary>
		/// Среда исполнения.
		/// </summary>
		public const string TargetFramework = @"net5.0-windows";
		/// <summary>
		/// Компания.
		/// </summary>
		public const string CompanyName = @"Sample Author";
		/// <summary>
		/// Продукт.
		/// </summary>
		public const string ProductName = @"MyFlat app.";
		/// <summary>
		/// Описание продукта.
		/// </summary>
		public const string ProductDescription = @"Flat owner personal cabinet (sample app.)";
		/// <summary>
		/// Информация об авторских правах.
		/// </summary>
		public const string CopyrightString = @"© Sample Author, 2020";
		/// <summary>
		/// Авторы.
		/// </summary>
		public const string Authors = @"Sample Author";
		/// <summary>
		/// Открытый ключ подписи.
		/// </summary>
		public const string PublicKeyToken = @"1fa2f5a4f1a747ec";
		/// <summary>
		/// Строка бинарного представления ключа подписи.
		/// </summary>
		public const string PublicKeyString = @"00240000048000001401000006020000002400005253413100080000010001003171b72233a76c2d73b792b066851bc48945b28840dc357e5c5ecb0c81dcceec897b76e7f568c9ae3533869accba40e071b5d86ac1806e551e9ef6f6e5cb578e26bd54a400397d79c397ac0b4f9583d93e4f6b9cd213d33e88e3a1a72677d9771b0578c081c8abdc37f062ddc9c129c76dfdd1478b68314cb81c9335269cc5b623628058c34027208181621ac706ff2cc23cd0baeb67879436f173de2d433a7caec141743d11dbd829fa93182b9869d4b51f33349cd43846f6cd8453b1495a2beddd1243207b5ba022ee8a39b4ea9dc68b424e6b4838a26872e99098f53d8333282508429eea5db206f4fa5a440eaa992a1375794effdab7ea4b405d866deaa0";
		/// <summary>
		/// Конфигурация.
		/// </summary>
		public const string ConfigurationName = @"Debug";

		/// <summary>
		/// Версия (в виде System.Version).
		/// </summary>
		public static readonly System.Version Version = new(2021, 1, 18, 0);
		/// <summary>
		/// Признак отладочной конфигурации программы.
		/// </summary>
		public const bool DebugConfigurationFlag = true;
		/// <summary>
		/// Признак конфигурации программы для рабочей установки.
		/// </summary>
		public const bool ReleaseConfigurationFlag = false;
	}

	public static partial class MyFlat_Base_Info
	{
		/// <summary>
		/// Получение признака отладочной конфигурации программы.
		/// </summary>
		/// <value>признак отладочной конфигурации программы</value>
		public static bool IsDebugConfiguration => DebugConfigurationFlag;
		/// <summary>
		/// Получение признака конфигурации для рабочей установки.
		/// </summary>
		/// <value>признак конфигурации для рабочей установки</value>
		public static bool IsReleaseConfiguration => ReleaseConfigurationFlag;
	}
}
