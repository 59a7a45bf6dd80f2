/*
 * Awaits a caller-supplied asynchronous delegate and passes on its completion or result, with
 * overloads for plain and valued tasks, each with or without a name argument.
 */
using System.Threading.Tasks;

namespace DataHelpers.SQL {
    [h_db_orm_type]
	public static class HDbAccessPerformer {

		public static async Task Do_A(System.Func<Task> bodyA) {
			await bodyA();
		}

		public static async Task<R> Do_A<R>(System.Func<Task<R>> bodyA) {
			return await bodyA();
		}

		public static async Task Do_A(string procedureName, System.Func<Task> bodyA) {
					await bodyA();
		}

		public static async Task<R> Do_A<R>(string procedureName, System.Func<Task<R>> bodyA) {
					return await bodyA();
		}

	}
}
