/*
 * Base for services that hold a model as its concrete type internally but expose it only as the
 * narrower type through Model.
 */
using GameUtilities.Communication.Models.api;
using GameUtilities.Communication.Services.api;

namespace GameUtilities.Communication.Services.impl
{
	public abstract class AModelService<TModelType, TExposedType> : IService
		where TModelType : TExposedType
		where TExposedType : IModel
	{
		protected readonly TModelType model;

		protected AModelService(TModelType model)
		{
			this.model = model;
		}

		public TExposedType Model
		{
			get { return model; }
		}
	}
}
