using System.Collections.Generic;
using System.Linq;
using Hotfix;
using Hotfix.AppEvent.Login;
using Hotfix.Dto;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FrameworkTests
    {
        /// <summary>
        /// Main's Awake adds Fight, whose Awake reads its parent Main: the Parent is in place before Awake runs.
        /// </summary>
        [Fact]
        public void AddComponent_SetsParentBeforeAwake_AndGetComponentIsNullWhenAbsent()
        {
            Engine.Start();
            Engine.Enter();

            var main = Hotfix.App.Scene.GetComponent<Main>();
            Assert.Same(main, main.GetComponent<Fight>().Parent);
            Assert.Null(Hotfix.App.Scene.GetComponent<Fight>());
            Assert.Empty(Engine.Errors);
        }

        /// <summary>
        /// A pooled entity goes back to the pool once however often it is disposed: two fetches give two entities.
        /// </summary>
        [Fact]
        public void Dispose_RunsOnce()
        {
            Engine.Start();
            var entity = EntityFactory.Create<Data>(true);
            entity.Dispose();
            entity.Dispose();

            var first = EntityFactory.Create<Data>(true);
            var second = EntityFactory.Create<Data>(true);
            Assert.NotSame(first, second);
            first.Dispose();
            second.Dispose();
        }

        /// <summary>
        /// GotoLogin (a struct) reaches its one handler, which adds Login; Login's and LoginUI's AwakeSystems carry no
        /// [ObjectSystem] and still run (Login's Awake adds LoginUI).
        /// </summary>
        [Fact]
        public void StructEvent_ReachesItsOneHandler_AndSystemsWithoutTheAttributeRun()
        {
            Engine.Start();
            Hotfix.App.Scene.RemoveComponent<Login>();

            Hotfix.App.EventSystem.Dispatch(default(GotoLogin));

            var login = Hotfix.App.Scene.GetComponent<Login>();
            Assert.NotNull(login.GetComponent<LoginUI>().GameObject);
            Assert.Empty(Engine.Errors);
        }

        /// <summary>
        /// SafeAreaManager's UpdateSystem fits its targets on the first frame it runs: only the live one's target moves.
        /// </summary>
        [Fact]
        public void UpdateSystem_RunsOnlyForLiveEntities()
        {
            Engine.Start();
            var saved = SafeAreaManager.Instance;
            var live = EntityFactory.Create<SafeAreaManager>();
            var disposed = EntityFactory.Create<SafeAreaManager>();
            var liveTarget = new GameObject("LiveArea", typeof(RectTransform));
            var disposedTarget = new GameObject("DisposedArea", typeof(RectTransform));
            live.AddTarget(liveTarget);
            disposed.AddTarget(disposedTarget);
            liveTarget.RectTransform().anchorMax = new Vector2(0.5f, 0.5f);
            disposedTarget.RectTransform().anchorMax = new Vector2(0.5f, 0.5f);

            disposed.Dispose();
            PlayerLoopHost.RunFrame();

            Assert.Equal(Vector2.one, liveTarget.RectTransform().anchorMax);
            Assert.Equal(new Vector2(0.5f, 0.5f), disposedTarget.RectTransform().anchorMax);
            live.Dispose();
            SafeAreaManager.Instance = saved;
            UnityEngine.Object.Destroy(liveTarget);
            UnityEngine.Object.Destroy(disposedTarget);
        }

        /// <summary>
        /// Magic defence takes the Mdef statuses (Skill804's buff, Skill205's debuff), not the Def ones.
        /// </summary>
        [Fact]
        public void MagicDefence_ReadsMdefStatuses()
        {
            var unit = new RoundUnit { Vit = 20, Int = 30 };
            var plain = unit.GetTotalMdef();

            unit.AddRoundStatus(RoundStatusType.Def, "def", 100, 5000);
            Assert.Equal(plain, unit.GetTotalMdef());
            unit.AddRoundStatus(RoundStatusType.Mdef, "skill804", 40, 5000);
            Assert.Equal(plain + 40, unit.GetTotalMdef());
        }

        /// <summary>
        /// WindowSkillInfo's tabs 1 to 8: each class lists its own six skills (Knight 101-106 ... Monk 801-806).
        /// </summary>
        [Fact]
        public void SkillCatalogue_EveryClassTabHasItsSixSkills()
        {
            ConfigSkill.Init();
            for (var tab = 1; tab <= 8; tab++)
            {
                var skills = ConfigSkill.GetHeroSkills(SkillsNumbericHelper.GetHeroTypeByType(tab));
                Assert.Equal(Enumerable.Range(tab * 100 + 1, 6), skills.Select(s => s.Id));
            }
        }

        [Fact]
        public void StateTree_EntersUpdatesAndChangesChildStates()
        {
            var log = new List<string>();
            var ready = false;
            var root = new StateMachineBuilder()
                .State("Idle")
                    .Enter(s => log.Add("enter Idle"))
                    .Update((s, dt) => log.Add($"update Idle {dt}"))
                    .Exit(s => log.Add("exit Idle"))
                    .Condition(() => ready, s => s.Parent.ChangeState("Fight"))
                .End()
                .State("Fight")
                    .Enter(s =>
                    {
                        log.Add("enter Fight");
                        s.ChangeState("Attack");
                    })
                    .Update((s, dt) => log.Add("update Fight"))
                    .State("Attack")
                        .Enter(s => log.Add("enter Attack"))
                        .Update((s, dt) => log.Add($"update Attack {dt}"))
                    .End()
                .End()
                .Build();

            root.ChangeState("Idle");
            root.Update(0.5f);
            ready = true;
            root.Update(0.5f);
            root.Update(0.25f);

            Assert.Equal(new[]
            {
                "enter Idle", "update Idle 0.5", "update Idle 0.5", "exit Idle", "enter Fight", "enter Attack",
                "update Attack 0.25",
            }, log);
        }
    }
}
