/*
 * Answers map-progress questions by walking the area chain of the global game database, from
 * FirstArea through each NextArea. It reads the current area id, stage id and stage points from
 * the global IGameState profile. Areas are ordered by their position in that chain and stages by
 * their index in each area's Stages list, and the numbers returned are 1-based. The future-stage
 * and future-slot checks compare these positions with the player's current ones.
 * ConvertProgressScore maps a cumulative score to a stage, using each stage's MapPoints as its
 * start.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Helper;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using System.Collections.Generic;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services
{
    public class MapProgressService : IService
    {
        public List<AreaDefinition> GetAreas()
        {
            List<AreaDefinition> areas = new List<AreaDefinition>();
            // The list follows chain order and is empty when FirstArea is null.
            for (AreaDefinition area = GlobalContext.GetModel<GameDatabaseModel>().Datbase.FirstArea; area != null; area = area.NextArea)
            {
                areas.Add(area);
            }

            return areas;
        }

        public int GetCurrentAreaId()
        {
            return GlobalContext.GetModel<IGameState>().Profile.AreaDefinitionId.Value;
        }

        public AreaDefinition GetAreaDefinition(int areaId)
        {
            AreaDefinition area = GlobalContext.GetModel<GameDatabaseModel>().Datbase.FirstArea;
            // Linear search by id; the method returns null when no area in the chain has that id.
            while (area != null && area.Id != areaId)
            {
                area = area.NextArea;
            }
            return area;
        }

        public StageDefinition GetStageDefinition(int areaId, int stageId)
        {
            AreaDefinition area = GetAreaDefinition(areaId);
            if (area != null)
            {
                // List.Find returns null when no stage in the area has that id.
                return area.Stages.Find(stage => stage.Id == stageId);
            }
            return null;
        }

        public AreaDefinition GetCurrentArea()
        {
            return GetAreaDefinition(GetCurrentAreaId());
        }

        public int GetCurrentStageId()
        {
            return GlobalContext.GetModel<IGameState>().Profile.StageDefinitionId.Value;
        }

        public int GetCurrentStagePoints()
        {
            return GlobalContext.GetModel<IGameState>().Profile.StagePoints;
        }

        public StageDefinition GetCurrentStage()
        {
            int currentStageId = GetCurrentStageId();
            AreaDefinition area = GetCurrentArea();
            if (area != null)
            {
                return area.Stages.Find(stage => stage.Id == currentStageId);
            }
            return null;
        }

        public int GetCurrentAreaNumber()
        {
            return GetAreaNumber(GlobalContext.GetModel<IGameState>().Profile.AreaDefinitionId.Value);
        }

        public int GetAreaNumber(int areaId)
        {
            AreaDefinition area = GlobalContext.GetModel<GameDatabaseModel>().Datbase.FirstArea;
            int areaNumber = 0;
            // Counts the steps taken before the id is found. For a chain with ids 5 then 9, id 9
            // gives 2. An id not in the chain walks to the end and gives the chain length plus
            // one.
            while (area != null && area.Id != areaId)
            {
                area = area.NextArea;
                areaNumber++;
            }
            return areaNumber + 1;
        }

        public int GetStageNumber(int areaId, int stageId)
        {
            AreaDefinition area = GlobalContext.GetModel<GameDatabaseModel>().Datbase.GetAreaDefinition(areaId);
            // Gives the 1-based index of the stage in the area's Stages list, or -1 when no stage
            // matches.
            for (int i = 0; i < area.Stages.Count; i++)
            {
                if(area.Stages[i].Id == stageId)
                {
                    return i + 1;
                }
            }
            return -1;
        }

        public bool IsFutureSlot(int areaId, int slotId)
        {
            AreaDefinition area = GlobalContext.GetModel<GameDatabaseModel>().Datbase.GetAreaDefinition(areaId);
            // Returns false as soon as a slot with this id is found in a stage that is current or
            // already passed. It returns true otherwise, including when no stage holds the slot.
            foreach (StageDefinition stage in area.Stages)
            {
                foreach (MapSlotDefinition mapSlot in stage.MapSlots)
                {
                    if (mapSlot.Id == slotId && !IsFutureStage(areaId, stage.Id))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public bool IsFutureStage(int areaId, int stageId)
        {
            int currentAreaNumber = GlobalContext.GetService<MapProgressService>().GetCurrentAreaNumber();
            int checkingAreaNumber = GlobalContext.GetService<MapProgressService>().GetAreaNumber(areaId);

            // A different area number decides the result on its own. For example, if the current
            // area is 2, area 3 is in the future and area 1 is not.
            if (currentAreaNumber != checkingAreaNumber)
            {
                return checkingAreaNumber > currentAreaNumber;
            }
            //else same area number, need to find actual position
            int checkingStageNumber = GlobalContext.GetService<MapProgressService>().GetStageNumber(areaId, stageId);
            int currentAreaId = GlobalContext.GetModel<IGameState>().Profile.AreaDefinitionId.Value;
            int currentStageId = GlobalContext.GetService<MapProgressService>().GetCurrentStageId();
            // Within the same area the stage indexes are compared. A stage id missing from the
            // area gives -1, which is never greater than the current number, so that stage is not
            // treated as future.
            int currentStageNumber = GlobalContext.GetService<MapProgressService>().GetStageNumber(currentAreaId, currentStageId);
            return checkingStageNumber > currentStageNumber;
        }

        public MapProgressVO ConvertProgressScore(int progressScore)
        {
            MapProgressVO vo = new MapProgressVO();
            vo.stagePoints = progressScore;
            vo.area = GlobalContext.GetModel<GameDatabaseModel>().Datbase.FirstArea;
            // A stage covers scores from MapPoints up to, but not including, MapPoints plus
            // Points. Example with stages (0, 10) and (10, 20) and a score of 15: stage 0 ends at
            // 10, which is at or below 15, so the index advances. Stage 1 ends at 30, so the loop
            // stops. stagePoints is then 15 minus 10, which is 5.
            while (vo.area != null && (vo.stage == null || vo.stage.MapPoints + vo.stage.Points <= progressScore))
            {
                // When the index runs past the area's last stage, the walk moves to the next area.
                // A score beyond every stage leaves area null while stage keeps the last stage.
                if (vo.stageIndex >= vo.area.Stages.Count)
                {
                    vo.stageIndex = 0;
                    vo.areaIndex++;
                    vo.area = vo.area.NextArea;
                }
                if (vo.area != null)
                {
                    vo.stage = vo.area.Stages[vo.stageIndex];
                    if (vo.stage.MapPoints + vo.stage.Points <= progressScore)
                    {
                        vo.stageIndex++;
                    }
                }
                
            }
            vo.stagePoints = progressScore - vo.stage.MapPoints;
            return vo;
        }
    }
}
