/*
 * Pairs a file path with a Generated flag that starts false.
 */
namespace SqlCatPP
{
	class GenFileData
	{
		public string	Path		{ get; set; }
		public bool		Generated	{ get; set; }

		public GenFileData(string path)
		{
			Path = path;
		}
	}
}
