/*
 * Runs one hidden-object search round. Initialize builds a pool of miss crosses and the hint,
 * disables every object's collider, and draws a random queue of distinct targets, of which at most
 * four are enabled and listed on the UI at a time. Each HOGObject reports a tap through
 * OnObjectFound for scoring and, after its vanish animation, through OnObjectPicked for removal
 * and refill, while OnMiss tracks wrong taps. Update runs the combo, miss and round timers unless
 * paused. The round ends with a success dialog when the list empties, or a failure dialog when
 * time runs out.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Game.Data;
using Game.Managers;
using Game.UI;
using Game.UI.Dialogs;
using Game.UI.Screens;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.HOG
{
    public class HOGController : MonoBehaviour
    {
        /// <summary>
        /// Every object placed in the location; targets are drawn from these, and their count caps
        /// how many targets a round gets.
        /// </summary>
        public HOGObject[] objects;
        public HogHint hintParticlePrefab;

        /// <summary>
        /// Base points per find, multiplied by the combo multiplier at that moment.
        /// </summary>
        readonly int OBJECT_SCORE = 50;

        /// <summary>
        /// Ring of ten reusable miss markers, cycled by _crossIndex.
        /// </summary>
        List<HogCross> _crosses;
        /// <summary>
        /// Targets drawn for the round but not yet shown in the UI list.
        /// </summary>
        Queue<HOGObject> _searchableObjectsQueue;
        /// <summary>
        /// Targets currently listed and clickable, never more than four.
        /// </summary>
        List<HOGObject> _searchableObjects;

        int _scoreMultiplier;
        int _score;

        int _missesCount;
        int _crossIndex;
        /// <summary>
        /// Seconds left before the combo multiplier drops to zero; set to 2 on each find.
        /// </summary>
        float _multiplierTimer;
        float _levelTimer; // Отсчет времени, которое осталось на поиск всех объектов (120 секунд)
        float _missesTimer; // Время, по истечении которого счетчик промахов сбрасывается

        /// <summary>
        /// Stops every timer in Update; set by the rest message, by completion and by time-out.
        /// </summary>
        bool _paused;

        HOGLocationData _data;

        HogHint _hint;

        public void Initialize(HOGLocationData data)
        {
            // Создаем изображения крестиков, которые показываются при каждом клике мимо объекта
            var crossRoot = new GameObject();
            crossRoot.transform.SetParent(transform);

            _crosses = new List<HogCross>();
            for (var i = 0; i < 10; i++)
            {
                var cross = Instantiate(HOGManager.Instance.crossPrefab);
                cross.transform.SetParent(crossRoot.transform);
                _crosses.Add(cross);
            }

            // Создаем подсказку
            _hint = Instantiate(hintParticlePrefab);
            _hint.transform.SetParent(transform);

            // Выключаем все объекты
            for (var i = 0; i < objects.Length; i++)
            {
                objects[i].SetController(this);
                objects[i].Deactivate();
            }

            // Формируем очередь объектов, которые будут использованы для поиска
            // Количество объектов зависит от количества заработанных за предыдущие уровни поиска звезд
            var remainingItemsCount = Mathf.Clamp(HOGManager.Instance.objectsCountTable[Mathf.Clamp(HOGManager.Instance.GetStarsCount(data.score), 0, 4)], 10, objects.Length);
            _searchableObjectsQueue = new Queue<HOGObject>();
            // Draws random indices and skips any already queued, so the queue holds distinct
            // objects in random order.
            while (_searchableObjectsQueue.Count < remainingItemsCount)
            {
                var id = Random.Range(0, objects.Length);
                if (!_searchableObjectsQueue.Contains(objects[id])) _searchableObjectsQueue.Enqueue(objects[id]);
            }

            // Одновременно в списке объекта на UI может быть не больше N предметов. Пока идет поиск - этот список пополняется, когда выполняется условие
            _searchableObjects = new List<HOGObject>();
            RefillSearchableObjectsList();

            _levelTimer = 120f;
            _score = 0;

            _data = data;
        }

        // Заполнить список объектов для поиска на UI из списка должных быть найденными объектов
        void RefillSearchableObjectsList()
        {
            // Each dequeued object gets its collider enabled and a UI entry; objects still in the
            // queue stay unclickable.
            while (_searchableObjects.Count < 4 && _searchableObjectsQueue.Count > 0)
            {
                var searchableObject = _searchableObjectsQueue.Dequeue();
                searchableObject.Activate();
                UIManager.Instance.GetObjectsListController().LinkObject(searchableObject);
                _searchableObjects.Add(searchableObject);
            }
        }

        void ChangeScoreMultiplier(int delta)
        {
            // Keeps the multiplier in 0..5, so a single find scores at most 50 × 5 = 250.
            _scoreMultiplier = Mathf.Clamp(_scoreMultiplier + delta, 0, 5);
        }

        public void OnMiss(Vector3 position)
        {
            // Сбросить множитель очков
            _scoreMultiplier = 0;
            _multiplierTimer = 0f;

            // Увеличить счетчик промахов
            _missesTimer = 5f;
            // Each miss restarts the 5-second window, so the count clears only after five seconds
            // without a miss.
            _missesCount++;

            // 5 промахов подряд - "пеналка" 3 секунды
            if (_missesCount >= 5)
            {
                // The count restarts, so the next penalty needs five new misses; Continue runs
                // when the 3-second message closes.
                _missesCount = 0;
                Pause();
                (UIManager.Instance.GetCurrentScreen() as UIHogScreen).ShowMessage(LanguageManager.Instance.GetValue("HOGMessageTakeARest"), 3f,
                    () => { Continue(); });
            }

            position.z = -10;
            _crosses[_crossIndex].Activate(position);
            // Wraps after the last cross so the oldest marker is reused: with ten crosses, index 9
            // goes back to 0.
            _crossIndex = (int) Mathf.Repeat(_crossIndex + 1, _crosses.Count);

            AudioManager.Instance.PlaySound("HogMiss");
        }

        public void OnObjectFound(HOGObject searchableObject)
        {
            // Обновляем множитель очков
            _missesCount = 0;
            _multiplierTimer = 2f;
            // The multiplier rises before scoring, so a first find gives 50 × 1 = 50 and a second
            // within two seconds gives 100.
            ChangeScoreMultiplier(1);

            // Обновляем счет
            _score += OBJECT_SCORE * _scoreMultiplier;
            UIManager.Instance.GetNotificationsController().ShowNotification($"{OBJECT_SCORE * _scoreMultiplier}", searchableObject.transform.position);

            // Анимацию объекта в списке
            UIManager.Instance.GetObjectsListController().PlayUnlinkingAnimation(searchableObject);
        }

        public void OnObjectPicked(HOGObject searchableObject)
        {
            // Runs only after the object's vanish animation, so the next target appears once the
            // found one is gone.
            _searchableObjects.Remove(searchableObject);
            UIManager.Instance.GetObjectsListController().UnlinkObject(searchableObject);
            RefillSearchableObjectsList();

            // An empty list means the queue is drained too, since the refill above would otherwise
            // have topped it up.
            if (_searchableObjects.Count == 0)
            {
                // Timers stop first; the dialog gets the location total from before IncreaseScore
                // adds this round's score.
                Pause();
                HOGManager.Instance.Pause();

                // Показать диалог с результатами
                UIManager.Instance.ShowDialog(UIDialog.Type.HogCompleted, UIHover.HoverType.Black, 1f, null, 0.3f, new UIHogCompletedDialog.Data()
                {
                    searchScore = _score,
                    totalScore = _data.score
                });

                // Обновить информацию об уровне в HOGLocationData
                _data.IncreaseScore(_score);
                _data.Save();

                AudioManager.Instance.PlaySound("HogSuccess");
            }
        }

        public void OnShowHint(Vector3 fromPosition)
        {
            // Picks any listed target at random, punches its scale, and puts the hint 2 units
            // nearer in z.
            var index = Random.Range(0, _searchableObjects.Count);
            var searchableObject = _searchableObjects[index];
            searchableObject.transform.DOPunchScale(Vector3.one, 0.5f, 1, 1f);

            _hint.Show(searchableObject.transform.position + new Vector3(0f, 0f, -2f));

            AudioManager.Instance.PlaySound("HogHint");
        }

        public void Pause()
        {
            _paused = true;
        }

        public void Continue()
        {
            _paused = false;
        }

        public HOGLocationData GetData()
        {
            return _data;
        }

        void Update()
        {
            if (!_paused)
            {
                // Пока действует множитель очков - отсчитывать его таймер, по истечении сбросить множитель
                if (_scoreMultiplier > 0)
                {
                    // Once the timer runs out, the multiplier is zeroed on the next frame, which
                    // also skips this branch until the next find.
                    if (_multiplierTimer > 0)
                    {
                        _multiplierTimer -= Time.deltaTime;
                    }
                    else
                    {
                        _scoreMultiplier = 0;
                    }
                }

                // Если были промахи - по истечении таймера сбросить счетчик промахов
                if (_missesCount > 0)
                {
                    _missesTimer -= Time.deltaTime;
                    if (_missesTimer <= 0)
                    {
                        _missesCount = 0;
                    }
                }

                // Отсчет времени, которое осталось на поиск всех объектов (120 секунд)
                _levelTimer -= Time.deltaTime;
                // Pausing here makes the failure dialog and sound fire once, as Update skips all
                // of this afterwards.
                if (_levelTimer <= 0)
                {
                    _levelTimer = 0f;

                    Pause();
                    UIManager.Instance.ShowDialog(UIDialog.Type.HogFailed, UIHover.HoverType.Texture, 1f, null, 0.3f, null);

                    AudioManager.Instance.PlaySound("HogFailure");
                }

                (UIManager.Instance.GetCurrentScreen() as UIHogScreen).OnLevelTimerUpdate(_levelTimer);
                (UIManager.Instance.GetCurrentScreen() as UIHogScreen).OnMultiplierTimerUpdate(_multiplierTimer, _scoreMultiplier);
            }
        }
    }
}
