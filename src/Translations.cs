/*
 * Maps a Unity SystemLanguage and a string key to display text held in two static key-to-text
 * tables, one Russian and one English. GetValue picks the Russian table for Russian, Belarusian
 * and Ukrainian, and the English table for every other language. It looks the key up there, falls
 * back to the English table when the chosen one lacks the key, and returns "-" when neither has
 * it. The tables are built once, when the class is first used, and are only read afterwards. Many
 * values hold composite-format placeholders such as {0} or {0:D3}, which GetValue returns
 * unfilled.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// Holds no instance state: all data lives in the two private static tables and all access goes
	/// through the static GetValue, so the tables cannot be changed or enumerated from outside and
	/// creating an instance gains nothing.
	/// </summary>
	public class Translations
	{
		/// <summary>
		/// Russian texts keyed by identifier. The collection initializer calls Add for each pair,
		/// so a repeated key throws ArgumentException while the static fields are initialized. That
		/// surfaces as TypeInitializationException on the first use of the class, and again on
		/// every later use. Keys use the default ordinal, case-sensitive string comparer, so
		/// "hint00" would not find "Hint00". Not every English key has an entry here: HOGTotem
		/// exists only in the English table, so a Russian lookup of it returns "Totem" through the
		/// fallback in GetValue. Entry order does not affect lookups.
		/// </summary>
		private static Dictionary<string, string> translationsRU = new Dictionary<string, string>()
		{
			{ "Version", "Версия: {0}" },

			{ "MenuContinueHint", "Уровень {0:D3}" },
			{ "MenuContinueHintAllCompleted", "Все уровни пройдены" },
			{ "MenuContinue", "Играть" },
			{ "MenuLevels", "Уровни" },
			{ "MenuLevelsProgress", "Пройдено: {0}/{1}" },
			{ "MenuMoreGames", "Больше игр" },
			{ "MenuQuit", "Выход" },
			{ "MenuLanguage", "Язык" },
			{ "MenuPrivacy", "Политика конф." },
			{ "MenuRate", "Оценить" },
			{ "MenuHiddenObjects", "Скрытые предметы" },
			{ "MenuHiddenObjectsProgress", "Звёзды: {0}/{1}" },
			{ "MenuAdsChallenge", "100 Дверей\nВызов"},

			{ "LevelID", "Уровень {0:D3}" },

			{ "InventoryMenu", "Пауза" },
			{ "InventoryHelp", "Помощь" },
			{ "InventoryHint", "Подсказка" },

			{ "DialogFailedTitle", "Не получилось" },
			{ "DialogFailedMessage", "Вам не удалось!\nПопробуйте еще раз!" },

			{ "DialogQuitTitle", "Выход" },
			{ "DialogQuitDescription", "Вы уверены, что хотите покинуть игру?" },

			{ "DialogQuitYes", "Да" },
			{ "DialogQuitNo", "Нет" },

			{ "DialogLanguageTitle", "Язык" },
			{ "DialogLevelsTitle", "Уровни" },

			{ "DialogPauseTitle", "Пауза" },
			{ "DialogContinue", "Продолжить" },
			{ "DialogMenu", "Выйти в меню" },
			{ "DialogSkip", "Пропустить" },
			{ "DialogSounds", "Звуки" },
			{ "DialogRestart", "Перезапустить" },
			
			{ "DialogHelpTitle", "Помощь" },
			{ "DialogHelpDescription", "Проблемы с игрой? Не можете завершить уровень? Cвяжитесь с нами, и мы обязательно поможем:" },
			{ "DialogMoreGames", "Больше интересных игр:" },
			{ "DialogMoreGamesChallenge", "100 Дверей Приключение\nБолее 10,000,000 скачиваний!" },
			{ "DialogMoreGamesPuzzles", "100 Дверей Головоломки\nБолее 2,000,000 скачиваний!" },
			
			{ "DialogRateDescription", "Нравится игра? Нам очень важно Ваше мнение об игре, оцените игру на Play Market. Это не займёт много времени. Спасибо!" },
			{ "DialogRateRate", "Оценить!" },
			{ "DialogRateLater", "Позже" },
			
			{ "DialogLastLevelTitle", "Внимание" },
			{ "DialogLastLevelDescription", "К сожалению, это последний уровень. Обновление с новыми уровнями уже совсем скоро!" },
			
			{ "DialogHogLocations", "Локации" },
			{ "DialogHogCompleted", "Победа!" },
			{ "DialogHogCompletedScore", "Набрано очков" },
			{ "DialogHogCompletedRemail", "До следующей звезды {0} очков" },
			{ "DialogHogLocationsCollected", "Завершено" },
			{ "DialogHogCompletedAllStars", "Вы завоевали все звёзды!" },
			{ "DialogHogLocationsLocked", "Чтобы открыть эту локацию соберите 3 звезды на предыдущей" },

			{ "DialogRewardedTitle", "Внимание" },
			{ "DialogRewardedDescription", "Посмотрите видеообъявление, чтобы открыть следующий уровень." },
			{ "DialogRewardedWatch", "Смотреть" },
			{ "DialogRewardedCancel", "Отмена" },

			{ "Hint", "Подсказка" },
			{ "Hint00", "В игре встречаются объекты, которые необходимо перемещать, чтобы пройти уровень. Для этого нажмите на объект и передвигайте его по экрану не отпуская пальца." },
			{ "Hint01", "Некоторые предметы в инвентаре необходимо объединять. Для этого выберите один из них в инвентаре, а затем выберите второй." },
			{ "Hint02", "Нужна помощь в прохождении? Свяжитесь с нами через социальные сети - мы обязательно поможем! Ссылки на социальные сети Вы можете найти в меню \"Помощь\"." },
			{ "Hint03", "Мешают звуки? Вы всегда можете их выключить/включить в меню \"Пауза\"." },
			{ "Hint04", "Не можете пройти уровень?  Сложный уровень можно пропустить и вернуться к его прохождению позже. Кнопка \"Пропустить\" в меню \"Пауза\"." },
			{ "Hint05", "Понравилась игра? Попробуйте другие наши игры из серии \"100 Дверей\". Ссылки на игры Вы можете найти в меню \"Помощь\"." },

			{ "Loading", "Загрузка" },

			{ "TapToContinue", "Нажмите в любом месте для продолжения..." },

			{ "TutorialContinue", "Продолжить" },
			{ "TutorialShowSwitcher", "Показывать обучение" },
			{ "TutorialLevel001Message01", "Добро пожаловать в 100 Дверей Приключение 2! Цель - побег из комнаты. Находите способ открыть дверь на каждом уровне, чтобы совершить побег.\nНажмите на кнопку справа от двери." },
			{ "TutorialLevel001Message02", "Путь свободень, отлично! Теперь нажмите на лифт, чтобы перейти к следующей комнате." },
			{ "TutorialLevel002Message01", "Замечательно! В игре часто встречаются различные рычаги и перемещаемые объекты. Попробуйте потянуть цепь вниз, чтобы открыть дверь." },
			{ "TutorialLevel003Message01", "Хорошо! Пришло время познакомиться с предметами инвентаря. Для начала поднимите с пола рычаг (просто нажмите на нём)." },
			{ "TutorialLevel003Message02", "Теперь выберите рычаг в инвентаре, нажав на него один раз (обратите внимание, что вокруг выбранного предмета появится окружность)." },
			{ "TutorialLevel003Message03", "Нажмите на механизм, чтобы вставить рычаг." },
			{ "TutorialLevel003Message04", "Отлично, теперь потяните за рычаг, чтобы открыть дверь!" },
			{ "TutorialLevel004Message01", "У Вас отлично получается! Попробуйте пройти следующие два уровня без подсказок." },
			{ "TutorialLevel006Message01", "Отлично справляетесь! Небольшая подсказка: не все предметы перемещаются по прямой, попробуйте закатить шарик в центр механизма перемещая палец против часовой стрелки." },
			{ "TutorialLevel009Message01", "В игре встречаются предметы, который нужно объединять. Попробуйте выбрать один из предметов в инвентаре, а после другой, чтобы объединить их." },
			{ "TutorialLevel009Message02", "Поздравляем! Вы с успехом прошли обучение! Впереди вам предстоит разгадать загадки множества комнат, удачи!" },

			{ "KeyboardError", "ОШИБКА" },

			// Hidden Objects Game
			{ "HOGMessageGetReady", "Приготовьтесь!" },
			{ "HOGMessageTakeARest", "Пауза!" },
			{ "HOGBanana", "Банан" },
			{ "HOGShoulderBag", "Сумка через плечо" },
			{ "HOGCoilOfRope", "Моток верёвки" },
			{ "HOGBell", "Колокол" },
			{ "HOGBinoculars", "Бинокль" },
			{ "HOGBone", "Кость" },
			{ "HOGFlask", "Фляга" },
			{ "HOGButterfly", "Бабочка" },
			{ "HOGChain", "Цепь" },
			{ "HOGCompass", "Компас" },
			{ "HOGCannonball", "Пушечное ядро" },
			{ "HOGHolster", "Кобура" },
			{ "HOGCrowbar", "Лом" },
			{ "HOGFace", "Лицо" },
			{ "HOGGlasses", "Очки" },
			{ "HOGHand", "Рука" },
			{ "HOGHat", "Шляпа" },
			{ "HOGHelmet", "Шлем" },
			{ "HOGLighter", "Зажигалка" },
			{ "HOGLamp", "Лампа" },
			{ "HOGMachete", "Мачете" },
			{ "HOGMap", "Карта" },
			{ "HOGMouse", "Мышь" },
			{ "HOGBandolier", "Патронташ" },
			{ "HOGPick", "Кирка" },
			{ "HOGPyramid", "Пирамида" },
			{ "HOGRevolver", "Револьвер" },
			{ "HOGRifle", "Ружьё" },
			{ "HOGWhip", "Хлыст" },
			{ "HOGGem", "Драгоценный камень" },
			{ "HOGSculpture", "Скульптура" },
			{ "HOGRamSkull", "Череп барана" },
			{ "HOGSpear", "Копьё" },
			{ "HOGShell", "Ракушка" },
			{ "HOGSkull", "Череп" },
			{ "HOGSpider", "Паук" },
			{ "HOGSun", "Солнце" },
			{ "HOGSaber", "Сабля" },
			{ "HOGGoblet", "Кубок" },
			{ "HOGVase", "Ваза" },
			{ "HOGMask", "Маска" },
			{ "HOGBall", "Мяч" },
			{ "HOGRosary", "Четки" },
			{ "HOGBook", "Книга" },
			{ "HOGBust", "Бюст" },
			{ "HOGCandlestick", "Подсвечник" },
			{ "HOGCap", "Кепка" },
			{ "HOGCard", "Игральная карта" },
			{ "HOGBroom", "Метла" },
			{ "HOGClock", "Часы" },
			{ "HOGHangerFloor", "Напольная вешалка" },
			{ "HOGCrown", "Корона" },
			{ "HOGCup", "Чашка" },
			{ "HOGHorns", "Рога" },
			{ "HOGFlag", "Флаг" },
			{ "HOGGlobe", "Глобус" },
			{ "HOGGloves", "Перчатки" },
			{ "HOGBallGolf", "Мяч для гольфа" },
			{ "HOGGramophone", "Граммофон" },
			{ "HOGInkwell", "Чернильница" },
			{ "HOGYinYang", "Инь и янь" },
			{ "HOGKeys", "Ключи" },
			{ "HOGMagnifier", "Лупа" },
			{ "HOGSpyglass", "Подзорная труба" },
			{ "HOGTobaccoPipe", "Трубка" },
			{ "HOGFireplacePoker", "Кочерга" },
			{ "HOGRing", "Кольцо" },
			{ "HOGHourglass", "Песочные часы" },
			{ "HOGTrumpet", "Труба" },
			{ "HOGClover", "Клевер" },
			{ "HOGSpoon", "Ложка" },
			{ "HOGStar", "Звезда" },
			{ "HOGSword", "Меч" },
			{ "HOGTeapot", "Чайник" },
			{ "HOGUmbrella", "Зонт" },
			{ "HOGViolin", "Скрипка" },
			{ "HOGAngel", "Ангел" },
			{ "HOGApple", "Яблоко" },
			{ "HOGArrow", "Стрела" },
			{ "HOGAxe", "Топор" },
			{ "HOGBoot", "Сапог" },
			{ "HOGFiascoBottle", "Бутыль" },
			{ "HOGBow", "Лук" },
			{ "HOGChicken", "Петух" },
			{ "HOGDoll", "Кукла" },
			{ "HOGGear", "Шестерёнка" },
			{ "HOGGlove", "Перчатка" },
			{ "HOGGrape", "Виноград" },
			{ "HOGPistol", "Пистолет" },
			{ "HOGGarlic", "Чеснок" },
			{ "HOGKey", "Ключ" },
			{ "HOGLock", "Замок" },
			{ "HOGMaskFunny", "Весёлая маска" },
			{ "HOGMaskSad", "Грустная маска" },
			{ "HOGMoon", "Луна" },
			{ "HOGOrange", "Апельсин" },
			{ "HOGPepper", "Перец" },
			{ "HOGJugful", "Кувшин" },
			{ "HOGPounder", "Ступка" },
			{ "HOGRope", "Верёвка" },
			{ "HOGWheel", "Колесо" },
			{ "HOGBottle", "Бутылка" },
			{ "HOGBaseballBall", "Бейсбольный мяч" },
			{ "HOGCamera", "Фотоаппарат" },
			{ "HOGSuitcase", "Чемодан" },
			{ "HOGChessBoard", "Шахматная доска" },
			{ "HOGHanger", "Вешалка" },
			{ "HOGTallHat", "Цилиндр" },
			{ "HOGAmericanFootballBall", "Мяч (американский футбол)" },
			{ "HOGHorse", "Лошадка" },
			{ "HOGBowlingPin", "Кегля" },
			{ "HOGLightning", "Молния" },
			{ "HOGMetalBox", "Металлическая коробка" },
			{ "HOGOar", "Весло" },
			{ "HOGScarf", "Шарф" },
			{ "HOGScrew", "Отвёртка" },
			{ "HOGStick", "Палочка" },
			{ "HOGWranch", "Гаечный ключ" },
		};

		/// <summary>
		/// English texts, which also serve as the fallback table. GetValue reads this table
		/// whenever the language-chosen table lacks a key, so a key meant for every language needs
		/// at least an entry here, or the caller gets "-". The same duplicate-key rule as for the
		/// Russian table applies. Values keep their placeholders. Formatting "Level {0:D3}" with
		/// the integer 7 gives "Level 007", and with 1234 gives "Level 1234", because D3 only sets
		/// a minimum width. A non-integer argument to D3 makes string.Format throw FormatException.
		/// "Completed: {0}/{1}" with 12 and 100 gives "Completed: 12/100".
		/// </summary>
		private static Dictionary<string, string> translationsEN = new Dictionary<string, string>()
		{
			{ "Version", "Version: {0}" },

			{ "MenuContinueHint", "Level {0:D3}" },
			{ "MenuContinueHintAllCompleted", "All levels completed" },
			{ "MenuContinue", "Play" },
			{ "MenuLevels", "Levels" },
			{ "MenuLevelsProgress", "Completed: {0}/{1}" },
			{ "MenuMoreGames", "More games!" },
			{ "MenuQuit", "Quit" },
			{ "MenuLanguage", "Lang" },
			{ "MenuPrivacy", "Privacy Policy" },
			{ "MenuRate", "Rate!" },
			{ "MenuHiddenObjects", "Hidden objects" },
			{ "MenuHiddenObjectsProgress", "Stars: {0}/{1}" },
			{ "MenuAdsChallenge", "100 Doors\nChallenge"},

			{ "LevelID", "Level {0:D3}" },

			{ "InventoryMenu", "Pause" },
			{ "InventoryHelp", "Help" },
			{ "InventoryHint", "Hint" },

			{ "DialogFailedTitle", "You failed" },
			{ "DialogFailedMessage", "You failed!\nTry again!" },

			{ "DialogQuitTitle", "Quit" },
			{ "DialogQuitDescription", "Are you sure want to quit the game?" },

			{ "DialogQuitYes", "Yes" },
			{ "DialogQuitNo", "No" },

			{ "DialogLanguageTitle", "Language" },
			{ "DialogLevelsTitle", "Levels" },

			{ "DialogPauseTitle", "Paused" },
			{ "DialogContinue",  "Continue" },
			{ "DialogMenu", "Menu" },
			{ "DialogSkip", "Skip level" },
			{ "DialogSounds", "Sounds" },
			{ "DialogRestart", "Restart level" },
			
			{ "DialogHelpTitle", "Help" },
			{ "DialogHelpDescription", "Problems with the game? Can't complete the level? Please contact as and we will help you:" },
			{ "DialogMoreGames", "More interesting games:" },
			{ "DialogMoreGamesChallenge", "100 Doors Challenge\nOver 10,000,000 downloads!" },
			{ "DialogMoreGamesPuzzles", "100 Doors Puzzle box\nOver 2,000,000 downloads!" },
			
			{ "DialogRateDescription", "Do you like the game? We are really need to know your opinion about the game. Please rate it on the Play Market. It will not take a lots of time. Thank you!" },
			{ "DialogRateRate", "Rate!" },
			{ "DialogRateLater", "Later" },
			
			{ "DialogLastLevelTitle", "Warning" },
			{ "DialogLastLevelDescription", "Unfortunately this is the last level. Update with a new levels will be available very soon!" },

			{ "DialogHogLocations", "Locations" },
			{ "DialogHogLocationsCollected", "Completed" },
			{ "DialogHogCompleted", "Completed" },
			{ "DialogHogCompletedScore", "Search score" },
			{ "DialogHogCompletedRemail", "Next star in {0} points" },
			{ "DialogHogCompletedAllStars", "You won all stars!" },
			{ "DialogHogLocationsLocked", "To open this location please get atleast 3 stars on the previous" },

			{ "DialogRewardedTitle", "Warning" },
			{ "DialogRewardedDescription", "Watch a video ad to unlock the next level." },
			{ "DialogRewardedWatch", "Watch" },
			{ "DialogRewardedCancel", "Cancel" },

			{ "Hint", "Hint" },
			{ "Hint00", "In the game there are objects that need to be moved to pass the level. To do this tap on the object and drag it around the screen." },
			{ "Hint01", "Some items in the inventory need to be combined. To do this select one of them in the inventory, and then select the second one." },
			{ "Hint02", "If you needed a help with the game, you can contact us through social networks and we will certainly help! You can find links to social networks in the \"Help \" menu." },
			{ "Hint03", "Sounds disturbing? You can always turn them off/on in the \"Pause\" menu." },
			{ "Hint04", "Can't pass the level? You can skip a difficult level and return to its passage later. The \"Skip level\" button in can be found in the \"Pause\" menu." },
			{ "Hint05", "Did you like the game? Try other our games from the series \"100 Doors\". Links to the games you can find in the \"Help\" menu." },

			{ "Loading", "Loading" },

			{ "TapToContinue", "Tap anywhere to continue..." },

			{ "TutorialContinue", "Continue" },
			{ "TutorialShowSwitcher", "Show tutorial" },
			{ "TutorialLevel001Message01", "Welcome to 100 Doors Challenge 2! The goal is to escape from the room. Find a way to open the door on each level to escape.\nTap on the button at the right of the door." },
			{ "TutorialLevel001Message02", "Great, the way is free! Now tap on the elevator to go to the next room." },
			{ "TutorialLevel002Message01", "Great! There are often different levers and moving objects in the game. Try pulling the chain down to open the door." },
			{ "TutorialLevel003Message01", "Good! It's time to get acquainted with the objects of the inventory. First, pickup the lever from the floor (just tap on it)." },
			{ "TutorialLevel003Message02", "Now select the lever in the inventory by tapping on it once (note that a circle will appear around the selected item)." },
			{ "TutorialLevel003Message03", "Tap on the mechanism to place the lever." },
			{ "TutorialLevel003Message04", "Great, now pull the lever to open the door!" },
			{ "TutorialLevel004Message01", "You are doing great! Try to pass the next two levels without any help." },
			{ "TutorialLevel006Message01", "Incredible! Just a little clue: not all items moving in a straight line, try to roll the ball into the center of the mechanism by moving the finger counterclockwise." },
			{ "TutorialLevel009Message01", "In the game there are objects that need to be combined. Try to choose one of the items in the inventory, and after another, to combine them." },
			{ "TutorialLevel009Message02", "Our congratulations! You have been successfully trained! Ahead you have to solve the riddles of many rooms, good luck!" },

			{ "KeyboardError", "ERROR" },

			// Hidden Objects Game
			{ "HOGMessageGetReady", "Get ready!" },
			{ "HOGMessageTakeARest", "Paused!" },
			{ "HOGBanana", "Banana" },
			{ "HOGShoulderBag", "Shoulder bag" },
			{ "HOGCoilOfRope", "Coil of rope" },
			{ "HOGBell", "Bell" },
			{ "HOGBinoculars", "Binoculars" },
			{ "HOGBone", "Bone" },
			{ "HOGFlask", "Flask" },
			{ "HOGButterfly", "Butterfly" },
			{ "HOGChain", "Chain" },
			{ "HOGCompass", "Compass" },
			{ "HOGCannonball", "Cannonball" },
			{ "HOGHolster", "Holster" },
			{ "HOGCrowbar", "Crowbar" },
			{ "HOGFace", "Face" },
			{ "HOGGlasses", "Glasses" },
			{ "HOGHand", "Hand" },
			{ "HOGHat", "Hat" },
			{ "HOGHelmet", "Helmet" },
			{ "HOGLighter", "Lighter" },
			{ "HOGLamp", "Lamp" },
			{ "HOGMachete", "Machete" },
			{ "HOGMap", "Map" },
			{ "HOGMouse", "Mouse" },
			{ "HOGBandolier", "Bandolier" },
			{ "HOGPick", "Pick" },
			{ "HOGPyramid", "Pyramid" },
			{ "HOGRevolver", "Revolver" },
			{ "HOGRifle", "Rifle" },
			{ "HOGWhip", "Whip" },
			{ "HOGGem", "Gem" },
			{ "HOGTotem", "Totem" },
			{ "HOGSculpture", "Sculpture" },
			{ "HOGRamSkull", "Ram skull" },
			{ "HOGSpear", "Spear" },
			{ "HOGSkull", "Skull" },
			{ "HOGSpider", "Spider" },
			{ "HOGShell", "Shell" },
			{ "HOGSun", "Sun" },
			{ "HOGSaber", "Saber" },
			{ "HOGGoblet", "Goblet" },
			{ "HOGVase", "Vase" },
			{ "HOGMask", "Mask" },
			{ "HOGBall", "Ball" },
			{ "HOGRosary", "Rosary" },
			{ "HOGBook", "Book" },
			{ "HOGBust", "Bust" },
			{ "HOGCandlestick", "Candlestick" },
			{ "HOGCap", "Cap" },
			{ "HOGCard", "Playing card" },
			{ "HOGBroom", "Broom" },
			{ "HOGClock", "Clock" },
			{ "HOGHangerFloor", "Floor hanger" },
			{ "HOGCrown", "Crown" },
			{ "HOGCup", "Cup" },
			{ "HOGHorns", "Horns" },
			{ "HOGFlag", "Flag" },
			{ "HOGGlobe", "Globe" },
			{ "HOGGloves", "Gloves" },
			{ "HOGBallGolf", "Golf ball" },
			{ "HOGGramophone", "Gramophone" },
			{ "HOGInkwell", "Inkwell" },
			{ "HOGYinYang", "Yin and Yang" },
			{ "HOGKeys", "Keys" },
			{ "HOGMagnifier", "Magnifier" },
			{ "HOGSpyglass", "Spyglass" },
			{ "HOGTobaccoPipe", "Tobacco pipe" },
			{ "HOGFireplacePoker", "Fireplace poker" },
			{ "HOGRing", "Ring" },
			{ "HOGHourglass", "Hourglass" },
			{ "HOGTrumpet", "Trumpet" },
			{ "HOGClover", "Clover" },
			{ "HOGSpoon", "Spoon" },
			{ "HOGStar", "Star" },
			{ "HOGSword", "Sword" },
			{ "HOGTeapot", "Teapot" },
			{ "HOGUmbrella", "Umbrella" },
			{ "HOGViolin", "Violin" },
			{ "HOGAngel", "Angel" },
			{ "HOGApple", "Apple" },
			{ "HOGArrow", "Arrow" },
			{ "HOGAxe", "Axe" },
			{ "HOGFiascoBottle", "Fiasco bottle" },
			{ "HOGBow", "Bow" },
			{ "HOGChicken", "Chicken" },
			{ "HOGDoll", "Doll" },
			{ "HOGGear", "Gear" },
			{ "HOGGlove", "Glove" },
			{ "HOGGrape", "Grape" },
			{ "HOGPistol", "Pistol" },
			{ "HOGGarlic", "Garlic" },
			{ "HOGKey", "Key" },
			{ "HOGLock", "Lock" },
			{ "HOGMaskFunny", "Smiling mask" },
			{ "HOGMaskSad", "Sad mask" },
			{ "HOGMoon", "Moon" },
			{ "HOGOrange", "Orange" },
			{ "HOGPepper", "Pepper" },
			{ "HOGJugful", "Jugful" },
			{ "HOGPounder", "Pounder" },
			{ "HOGRope", "Rope" },
			{ "HOGWheel", "Wheel" },
			{ "HOGBottle", "Bottle" },
			{ "HOGBaseballBall", "Baseball (ball)" },
			{ "HOGCamera", "Camera" },
			{ "HOGSuitcase", "Suitcase" },
			{ "HOGChessBoard", "Chess board" },
			{ "HOGHanger", "Hanger" },
			{ "HOGTallHat", "Tall hat" },
			{ "HOGAmericanFootballBall", "American football (ball)" },
			{ "HOGHorse", "Horse" },
			{ "HOGBowlingPin", "Bowling pin" },
			{ "HOGLightning", "Lightning" },
			{ "HOGMetalBox", "Metal box" },
			{ "HOGOar", "Oar" },
			{ "HOGScarf", "Scarf" },
			{ "HOGScrew", "Screw" },
			{ "HOGStick", "Stick" },
			{ "HOGWranch", "Wranch" },
			{ "HOGBoot", "Boot" },
		};

		/// <summary>
		/// Resolves the key in two phases: first a ContainsKey check on the chosen table, then
		/// either the indexer on that table or the English fallback. It prefers the chosen table,
		/// then English, then "-". Every stored value is a non-null literal, so the result is never
		/// null. A null key makes Dictionary.ContainsKey throw ArgumentNullException before any
		/// fallback is tried.
		/// </summary>
		public static string GetValue(SystemLanguage language, int lang, string key)
		{
			// Starting value only; the switch below assigns a table on every path, including
			// default.
			var translations = translationsEN;
			// Chooses purely by enum value. Any language without its own case, for example
			// SystemLanguage.German or SystemLanguage.Unknown, reads the English table.
			switch (language)
			{
				// Russian, Belarusian and Ukrainian share one table. The three labels stack on a
				// single section because there are no statements between them.
				case SystemLanguage.Russian:
				case SystemLanguage.Belarusian:
				case SystemLanguage.Ukrainian:
				// Assigns a reference to the shared static dictionary, not a copy, so later reads
				// see the single table built at type initialization.
				translations = translationsRU;
					break;
				// Also catches any integer cast to SystemLanguage that matches no named member.
				default:
					translations = translationsEN;
					break;
			}

			// The key is missing from the chosen table, so English is tried before giving up. When
			// English was already the chosen table, this checks the same dictionary a second time
			// and still ends at "-".
			if (!translations.ContainsKey(key))
			{
				// With language Russian and key "HOGTotem", the Russian lookup misses, this check
				// succeeds, and the method returns "Totem".
				if (translationsEN.ContainsKey(key))
					return translationsEN[key];
				// Returned when neither table knows the key, for example a misspelled or unlisted
				// key such as "Hint06". Callers get short visible text instead of a
				// KeyNotFoundException.
				return "-";
			}

			// The key was just confirmed present, so this indexer cannot throw
			// KeyNotFoundException.
			return translations[key];
		}
	}
}
