// joins names the 015 files use to the classes that hold them.
// - 015 GeneralApiResponse derives from "PropertyNNBase": the not-null property base is
//   CommonHelpers.HPropertyNNBase (the client's PropertyNNBase is the browser-side copy of it).
// - 015 DB/SelectBooks_SP.cs and DB/GetWeatherForecastSummaries_SP.cs call SP (CommonHelpers.Sql,
//   in CommonHelpers.3) with only "using CommonHelpers;".
global using PropertyNNBase = CommonHelpers.HPropertyNNBase;
global using CommonHelpers.Sql;
