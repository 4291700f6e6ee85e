/*
 * Hands out entry ids from one NumericIdGenerator created with 1L, so each service instance keeps
 * its own id sequence.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Common.api;
using GameUtilities.Common.impl;
using GameUtilities.Communication.Services.api;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Services
{
	public class GridEntryService : IService
	{
		private readonly IIdGenerator<int> idGenerator;

		public GridEntryService()
		{
			this.idGenerator = new NumericIdGenerator(1L);
		}
		
		public ObscuredInt GenerateEntryId()
		{
			return this.idGenerator.GenerateId();
		}
	}
}
