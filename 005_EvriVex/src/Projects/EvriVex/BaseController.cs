/*
 * Gives every derived controller a model object, created in the controller's constructor before
 * any action runs.
 */
using System.Web;
using System.Web.Mvc;
using System.Runtime.CompilerServices;

using EvriVex.Attributes;
using EvriVex.Helpers;
using EvriVex.Repositories;

namespace EvriVex.Bases
{
	public class BaseController : Controller
	{
		protected BaseModel baseModel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BaseController()
		{
			baseModel = new BaseModel();
		}
	}
	public class BaseModel
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BaseModel()
		{
		}
	}
}
