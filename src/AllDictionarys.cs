/*
 * Fills two static string tables, one for English and one for Russian, that map the same lookup
 * keys to the text shown in each language. Start builds the English table in full and then the
 * Russian one, all inside one try block. Dictionary.Add throws on a duplicate or null key, so one
 * bad entry stops every Add after it; the catch then logs the exception and sends its text to the
 * server through MainClient. Keys are compared exactly, including case, spaces and punctuation.
 * The tables stay empty until Start has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllDictionarys : MonoBehaviour
{
    /// <summary>
    /// Russian table. Its keys must match the English table's keys exactly: a key present in only
    /// one table is found in that language alone, and reading a missing key with the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    public static Dictionary<string, string> RuDictionary = new Dictionary<string, string>();
    /// <summary>
    /// English table, filled first in Start. Some values differ from their keys (for example
    /// "ConfirmPassword" gives "Confirm password"), so callers should show the looked-up value and
    /// never the key.
    /// </summary>
    public static Dictionary<string, string> EngDictionary = new Dictionary<string, string>();

    

    /// <summary>
    /// Both tables are cleared first, so a second instance or a scene reload that runs Start again
    /// fills them anew instead of throwing at the first Add on a duplicate key.
    /// </summary>
    void Start()
    {

        // Everything from here to the last Russian entry is one block. An exception partway
        // through leaves the English table partly or fully built, and the Russian table lacks the
        // failing entry and every entry after it.
        try
        {
            EngDictionary.Clear();
            RuDictionary.Clear();

            // The "0" key holds a tag naming the table's language, "Eng" here and "Ru" in the
            // Russian table, so reading key "0" from either table returns that tag.
            EngDictionary.Add("0", "Eng");
            // Maps the empty key to the empty string, so a lookup with an empty key returns empty
            // text instead of throwing KeyNotFoundException; a null key still throws
            // ArgumentNullException.
            EngDictionary.Add(string.Empty, string.Empty);

             #region Login/Registration Messages

            // Login and registration texts. Most keys equal their English value, but keys written
            // as identifiers, such as "LoginIsNotCorrect" or "loginIsAlreadyRegistered", must be
            // looked up with exactly this case: "LoginIsAlreadyRegistered" would miss.
            EngDictionary.Add("Login", "Login");
            EngDictionary.Add("Password", "Password");
            // The key says only "characters" while both values name Latin characters and digits.
            // To change the rule text, edit both values and leave the key alone, or every lookup
            // of the old key breaks.
            EngDictionary.Add("Login (6-17 characters)", "Login (6-17 Latin characters and digits)");
            EngDictionary.Add("Password (6-17 characters)", "Password (6-17 Latin characters and digits)");
            EngDictionary.Add("Cancel", "Cancel");
            EngDictionary.Add("Registration", "Registration");
            EngDictionary.Add("ConfirmPassword", "Confirm password");
            EngDictionary.Add("Passwords do not match", "Passwords do not match");
            EngDictionary.Add("Ok", "Ok");
            EngDictionary.Add("LoginIsNotCorrect", "Login is not correct");
            // Multi-sentence messages like this one are single values. The wording lives only in
            // the value, so lookups keep working when the text is reworded.
            EngDictionary.Add("OldVersion", "The version of game became outdated, please update the client");
            EngDictionary.Add("RegistrationSuccess", "Registration is successful");
            EngDictionary.Add("LoginSuccess", "Login is successful");
            EngDictionary.Add("loginIsAlreadyRegistered", "This login is already registered");
            EngDictionary.Add("PasswordIsNotCorrect", "Password is not correct");

            EngDictionary.Add("PlayerAlreadyInTheGame", "Player in the game is already");
            EngDictionary.Add("ThisAccountIsNotExist", "Account is not found");

            EngDictionary.Add("ServerShutdown", "The server has been shut down");
            #endregion


            #region Messasges

            EngDictionary.Add("Back", "Back");
            // The key has no trailing space but the value does, so text written after the value is
            // already separated: the value followed by 3 gives "New message: 3".
            EngDictionary.Add("New message:", "New message: ");
            EngDictionary.Add("Leave the party", "Leave the party");

            #endregion

            #region Name Buttons


            EngDictionary.Add("Battle", "Battle");
            // The key carries an apostrophe-s that the value drops; lookups must use "Character's"
            // exactly.
            EngDictionary.Add("Character's", "Character");
            EngDictionary.Add("News", "News");
            EngDictionary.Add("Shop", "Shop");
            EngDictionary.Add("Top 10", "Top 10");
            EngDictionary.Add("Friends", "Friends");
            EngDictionary.Add("Training", "Training");
            EngDictionary.Add("Battle 1x1", "Battle 1x1");
            EngDictionary.Add("Battle 2x2", "Battle 2x2");



            #endregion


            #region  Character

            // Label keys in this group end in ": ", and the values keep that colon and space, so a
            // number written after the value reads cleanly: "Level: " followed by 4 gives "Level:
            // 4", and in Russian "Уровень: 4". The key "Level:" without the space is a different
            // key and has no entry.
            EngDictionary.Add("Level: ", "Level: ");
            EngDictionary.Add("Experience: ", "Experience: ");
            // This key starts with a lowercase i while its value is capitalized; a lookup of
            // "Intellect: " would not be found.
            EngDictionary.Add("intellect: ", "Intellect: ");
            EngDictionary.Add("Strength: ", "Strength: ");
            EngDictionary.Add("Wisdom: ", "Wisdom: ");
            EngDictionary.Add("Point: ", "Point: ");
            EngDictionary.Add("Reset points", "Reset points");
            EngDictionary.Add("costs 1", "costs 1");
            EngDictionary.Add("Cloaks", "Cloaks");
            // The key abbreviates the level word and the value spells it out; the trailing space
            // is part of both.
            EngDictionary.Add("Requires lvl: ", "Requires Level: ");
            EngDictionary.Add("Fire", "Fire");
            EngDictionary.Add("Water", "Water");
            EngDictionary.Add("Air", "Air");
            EngDictionary.Add("Earth", "Earth");
            EngDictionary.Add("Death", "Death");
            EngDictionary.Add("Staffs", "Staffs");

            EngDictionary.Add("Points successfully reset", "Points successfully reset");
            EngDictionary.Add("You do not have crystals", "You do not have crystals");


            // Cloak names. Each key here is also the name string given to a cloak in
            // DressCollection, so a Dress name can be passed straight to either table.
            EngDictionary.Add("Cloak of fire", "Cloak of fire");
            EngDictionary.Add("Cloak of protector", "Cloak of protector");
            EngDictionary.Add("Cloak of death", "Cloak of death");
            EngDictionary.Add("Cloak of water", "Cloak of water");
            EngDictionary.Add("Cloak of titan", "Cloak of titan");
            EngDictionary.Add("Cloak mentalist", "Cloak mentalist");
            EngDictionary.Add("Cloak equalizer", "Cloak equalizer");
            EngDictionary.Add("Cloak firestorm", "Cloak firestorm");
            EngDictionary.Add("Relentless cloak", "Сloak of relentless");
            EngDictionary.Add("Cloak Time Lord", "Cloak Time Lord");

            // Staff names, matching the name strings of the ten staffs built in DressCollection's
            // Awake, including keys that do not start with "Staff".
            EngDictionary.Add("Staff of fire", "Staff of fire");
            EngDictionary.Add("Staff of warlock", "Staff of warlock");
            EngDictionary.Add("Staff of yang mage", "Staff of yang mage");
            EngDictionary.Add("Staff of air", "Staff of air");
            EngDictionary.Add("Staff of protector", "Staff of protector");
            EngDictionary.Add("Sorcerer stuff", "Sorcerer stuff");
            EngDictionary.Add("Staff of destroyer", "Staff of destroyer");
            EngDictionary.Add("Staff sage", "Staff sage");
            EngDictionary.Add("Staff of relentless", "Staff of relentless");
            EngDictionary.Add("Staff of airbender", "Staff Time Lord");
            #endregion

            #region Shop

            // Plural tab labels. The singular "Spell" key is added separately in the reward
            // entries below, and a lookup never falls back from one form to the other.
            EngDictionary.Add("Spells", "Spells");
            EngDictionary.Add("Crystals", "Crystals");

            EngDictionary.Add("You already have this item", "You already have this item");
            EngDictionary.Add("Do not have enough gold that would buy this item", "Do not have enough gold that would buy this item");
            EngDictionary.Add("Buy", "Buy");

            // Two purchase-count labels stored as separate keys; a count not listed here, such as
            // "Buy 5", has no entry.
            EngDictionary.Add("Buy 1", "Buy 1");
            EngDictionary.Add("Buy 10", "Buy 10");
            EngDictionary.Add("yes", "yes");
            EngDictionary.Add("no", "no");
            // Spell stat labels, each ending in ": " like the character labels, so a number
            // follows directly: the value followed by 20 gives "Mana: 20". The Russian value for
            // "Directed: " is abbreviated.
            EngDictionary.Add("Mana: ", "Mana: ");
            EngDictionary.Add("Speed: ", "Speed: ");
            EngDictionary.Add("Directed: ", "Directed: ");
            EngDictionary.Add("Cooldown: ", "Cooldown: ");
            EngDictionary.Add("School: ", "School: ");
            EngDictionary.Add("You already have this spell", "You already have this spell");
            EngDictionary.Add("Do not have enough gold that would buy this spell", "Do not have enough gold that would buy this spell");

            // Crystal panel texts. The gold amount 250 and the count 5 appear only inside these
            // strings, so changing them here changes wording and nothing else in this class.
            EngDictionary.Add("Crystal - crucial magical artifact", "Crystal - crucial magical artifact");
            EngDictionary.Add("Sell 1 Crystal - get 250 gold", "Sell 1 Crystal - get 250 gold");
            EngDictionary.Add("Sell 5 Crystal - Increase the level", "Sell 5 Crystal - Increase the level!");
            EngDictionary.Add("Do not have enough crystals that would buy this item",
            "Do not have enough crystals that would buy this item");






            // Spell descriptions are keyed by spell identifiers rather than by English text. The
            // formulas inside the values are plain text: with Intellect 10, "10 + 1*Intellect"
            // reads as 20, but this class computes nothing, so edit both tables together to keep
            // the figures the same in both languages.
            EngDictionary.Add("FireArrow", "Firebolt - simple spell fire, causing slight damage to the target (10 + 1*Intellect)");
            // The English value writes this factor as 1.1 and the Russian value as 1,1; most
            // Russian formulas use a comma, but "EnergyBall" uses a point in both tables.
            EngDictionary.Add("DeathCoil", "Deadly ball - is a clot of dark magic causing little damage (15 + 1.1*intellect)");
            EngDictionary.Add("EnergyBall",
            "Energy Globe - the dark nature of antimatter, which causes damage to living beings (20 + 1.2*Intellect)");
            EngDictionary.Add("CleanSpell", "Cleansing removes all disease effects");
            EngDictionary.Add("LightningSpell",
            "Macrobiotic spiral - incredibly fast multicolored spell. Damage (30 + 1.5*Intellect)");
            EngDictionary.Add("StunSpell",
            "Stun spell stuns the enemy causing medium-gravity damage (10 + 1.5*Intellect). If the enemy is stunned, re-use does not increase while stunned");
            // A value spanning two source lines is still one string argument; the break exists
            // only in the source, not in the text.
            EngDictionary.Add("PowerShield",
            "The energy absorbed by the shield 1 level. Absorbs spells 2 level, with breaks. Destroyed Spell 3 levels, reducing them by the amount of intellect");
            EngDictionary.Add("CourseSpell",
            "Curse causes little damage (5 + 1.2*Intellect) and causes terrible pain, causing the goal to lose health every second (1/2 damage)");
            EngDictionary.Add("TeleportSpell", "Transfers the specified point in the wizard");
            EngDictionary.Add("FireBall", "Fireball causes great damage to the enemy (30 + 1.5*Intellect)");
            EngDictionary.Add("HealSpell",
            "Wizard refers to the forces of nature that would heal their wounds (30 + 1.5*Intellect)");
            EngDictionary.Add("MirorShield", "Mirror Shield absorbs spells 1 and 2 levels. Absorbs spells level 3, with collapses");
            EngDictionary.Add("MortalStrike", "Breaking the spell causes great damage to the enemy (30 + 2*Intellect)");
            EngDictionary.Add("ContrSpell", "The counter-spell destroys all the magic around the wizard");
            EngDictionary.Add("NaturesFury",
            "Nature's fury - the awesome power of the spell, reducing health goals to 1/2 of his intellect, can not kill");
            EngDictionary.Add("FireStorm",
            "Huge fiery meteor falls on the enemy's head, stunning him. Inflicts huge damage (40 + 2*Intelligence)");
            EngDictionary.Add("Blindness", "Wizard dazzles all around, but himself");
            EngDictionary.Add("GlobeOfInvulnerability",
            "Scope of invincibility surrounds the wizard some time , absorbs and removes any spell debuffs");

            // Purchase results. This key says "subject" while the value says "item", so the key
            // must be used as written.
            EngDictionary.Add("The subject has been successfully bought", "The item has been successfully bought");
            EngDictionary.Add("The spell has been successfully bought", "The spell has been successfully bought");
            EngDictionary.Add("Level successfully upgraded", "Level successfully upgraded");
            EngDictionary.Add("Gold is successfully received", "Gold is successfully received");
            // The key is singular, but both values speak of crystals in the plural.
            EngDictionary.Add("Crystal is successfully received", "Crystals are successfully received");
            #endregion

            #region Friends

            EngDictionary.Add("Chat", "Chat");
            // Friends panel texts. "Add Friend" and "Add" are separate keys, so a button looked up
            // with "Add" gets the shorter text.
            EngDictionary.Add("Add Friend",
                "Add Friend");
            EngDictionary.Add("Add",
                "Add");
            EngDictionary.Add("You already have this friend",
                "You already have this friend");

            EngDictionary.Add("Duel",
                "Duel");
            EngDictionary.Add("Invite",
                "Invite");
            EngDictionary.Add("Message", "Message");
            EngDictionary.Add("Delete",
                "Delete");

            EngDictionary.Add("The player can not be found", "The player can not be found");

            
            // These three keys begin with a space that both values keep. A caller must include
            // that space in the lookup, and the result starts with a space, so anything written in
            // front of it, such as a player name, stays separated: "Mage" followed by the value
            // gives "Mage wants to add you as a friend".
            EngDictionary.Add(" wants to add you as a friend", " wants to add you as a friend");

            EngDictionary.Add(" challenges you to a duel", " challenges you to a duel");

            EngDictionary.Add(" invites you in group", " invites you in group");

            EngDictionary.Add("The group was disbanded", "The group was disbanded");
            EngDictionary.Add("The player already consists in other group", "The player already consists in other group");
            #endregion

            #region Training

            EngDictionary.Add("Select",
                "Select");

            // Search game
            EngDictionary.Add("Search game",
                "Search game");
            // The search status has four separate keys with zero to three trailing dots. Stepping
            // through them in turn needs all four in both tables, and a lookup with four dots
            // finds nothing.
            EngDictionary.Add("Search game.",
                "Search game.");
            EngDictionary.Add("Search game..",
             "Search game..");
            EngDictionary.Add("Search game...",
             "Search game...");

            EngDictionary.Add("One of the players did not have to take the game",
             "One of the players did not have to take the game");

            // The value adds an exclamation mark that the key lacks.
            EngDictionary.Add("Game found",
             "Game found!");
            //Waiting for other players
            EngDictionary.Add("Waiting for other players",
             "Waiting for other players");
            // The same zero-to-three-dot pattern as the search keys, again with one entry per dot
            // count.
            EngDictionary.Add("Waiting for other players.",
              "Waiting for other players.");
            EngDictionary.Add("Waiting for other players..",
              "Waiting for other players..");
            EngDictionary.Add("Waiting for other players...",
              "Waiting for other players...");

            EngDictionary.Add("Connection is broken",
              "Connection is broken");
            // Result messages. The key includes the space before the three exclamation marks,
            // while the Russian value drops that space.
            EngDictionary.Add("This is a victory !!!",
              "This is a victory !!!");

            EngDictionary.Add("Unfortunately you lost...",
              "Unfortunately you lost...");

            EngDictionary.Add("The search was canceled",
             "The search was canceled");

            EngDictionary.Add("Сompany",
             "Сompany");
            EngDictionary.Add("To battle",
             "To battle");


            // Reward labels. "Experience" here and "Experience: " in the character group are two
            // different keys that differ only by the trailing colon and space.
            EngDictionary.Add("Reward: ",
            "Reward: ");
            EngDictionary.Add("Gold",
            "Gold");
            EngDictionary.Add("Spell",
            "Spell");
            EngDictionary.Add("Experience",
            "Experience");
            // The key has no trailing space but the value adds one, so a reward amount written
            // after it is separated: the value followed by 100 gives "Your reward: 100".
            EngDictionary.Add("Your reward:",
            "Your reward: ");

            #endregion

        

       
            #region RUSSIAN DICTONARY
            // The Russian table follows the same groups and keys as the English one, with "Ru" as
            // its language tag. When adding a key, add it to both tables so that switching
            // language never hits a missing key.
            RuDictionary.Add("0", "Ru");
            // Same empty-key entry as the English table, so an empty lookup returns empty text in
            // either language.
            RuDictionary.Add(string.Empty, string.Empty);

             #region Login/Registration Messages

            RuDictionary.Add("Login", "Логин");
            RuDictionary.Add("Password", "Пароль");
            RuDictionary.Add("Login (6-17 characters)", "Логин (6-17 латинских символов и цифр)");
            RuDictionary.Add("Password (6-17 characters)", "Пароль (6-17 латинских символов и цифр)");
            RuDictionary.Add("Cancel", "Отмена");
            RuDictionary.Add("Registration", "Регистрация");
            RuDictionary.Add("ConfirmPassword", "Повторите пароль");
            RuDictionary.Add("Passwords do not match", "Пароли не совпадают");
            // Only the value is translated. The key stays the English word, so code looks up the
            // same key whatever the language.
            RuDictionary.Add("Ok", "Хорошо");
            RuDictionary.Add("LoginIsNotCorrect", "Не корректный логин");
            RuDictionary.Add("OldVersion", "Версия игры устарела, пожалуйста обновите клиент");
            RuDictionary.Add("RegistrationSuccess", "Регистрация прошла успешно");
            RuDictionary.Add("LoginSuccess", "Вход успешно выполнен");
            RuDictionary.Add("loginIsAlreadyRegistered", "Такой логин уже зарегистрирован");
            RuDictionary.Add("PasswordIsNotCorrect", "Не корректный пароль");


            RuDictionary.Add("PlayerAlreadyInTheGame", "Игрок уже находится в игре");
            RuDictionary.Add("ThisAccountIsNotExist", "Аккаунт не найден");

            RuDictionary.Add("ServerShutdown", "Сервер был выключен");

            #endregion


            #region Messasges

            RuDictionary.Add("Back", "Назад");
            // As in English, the key lacks the trailing space and the value has it.
            RuDictionary.Add("New message:", "Новые сообщения: ");
            RuDictionary.Add("Leave the party", "Выйти из группы");

            #endregion

            #region Name Buttons


            RuDictionary.Add("Battle", "Сражение");
            RuDictionary.Add("Character's", "Персонаж");
            RuDictionary.Add("News", "Новости");
            RuDictionary.Add("Shop", "Магазин");
            RuDictionary.Add("Top 10", "Топ 10");
            RuDictionary.Add("Friends", "Друзья");
            RuDictionary.Add("Training", "Тренировка");
            RuDictionary.Add("Battle 1x1", "Битва 1x1");
            RuDictionary.Add("Battle 2x2", "Битва 2x2");


            #endregion

            #region  Character

            RuDictionary.Add("Level: ", "Уровень: ");
            RuDictionary.Add("Experience: ", "Опыт: ");
            // Lowercase-initial key, identical to the English one, so one lookup serves both
            // languages.
            RuDictionary.Add("intellect: ", "Интеллект: ");
            RuDictionary.Add("Strength: ", "Сила: ");
            RuDictionary.Add("Wisdom: ", "Мудрость: ");
            RuDictionary.Add("Point: ", "Очки: ");
            RuDictionary.Add("Reset points", "Сбросить очки");
            RuDictionary.Add("costs 1", "стоит 1");
            RuDictionary.Add("Cloaks", "Мантии");
            RuDictionary.Add("Requires lvl: ", "Требуется уровень: ");
            RuDictionary.Add("Fire", "Огонь");
            RuDictionary.Add("Water", "Вода");
            RuDictionary.Add("Air", "Воздух");
            RuDictionary.Add("Earth", "Земля");
            RuDictionary.Add("Death", "Смерть");
            RuDictionary.Add("Staffs", "Посохи");

            RuDictionary.Add("Points successfully reset", "Очки успешно сброшены");
            RuDictionary.Add("You do not have crystals", "У вас недостаточно кристаллов");
            RuDictionary.Add("Cloak of fire", "Мантия огня");
            RuDictionary.Add("Cloak of protector", "Мантия защитника");
            RuDictionary.Add("Cloak of death", "Мантия смерти");
            RuDictionary.Add("Cloak of water", "Мантия воды");
            RuDictionary.Add("Cloak of titan", "Мантия титана");
            RuDictionary.Add("Cloak mentalist", "Мантия менталиста");
            RuDictionary.Add("Cloak equalizer", "Мантия проповедника");
            RuDictionary.Add("Cloak firestorm", "Мантия огненного шторма");
            RuDictionary.Add("Relentless cloak", "Мантия стихий");
            RuDictionary.Add("Cloak Time Lord", "Мантия повелителя времени");

            RuDictionary.Add("Staff of fire", "Посох огня");
            RuDictionary.Add("Staff of warlock", "Посох чернокнижника");
            RuDictionary.Add("Staff of yang mage", "Посох молодого мага");
            RuDictionary.Add("Staff of air", "Посох воздуха");
            RuDictionary.Add("Staff of protector", "Посох защитника");
            RuDictionary.Add("Sorcerer stuff", "Посох заклинателя");
            RuDictionary.Add("Staff of destroyer", "Посох разрушителя");
            RuDictionary.Add("Staff sage", "Посох проповедника");
            RuDictionary.Add("Staff of relentless", "Посох стихий");
            RuDictionary.Add("Staff of airbender", "Посох повелителя времени");
            #endregion

            #region Shop

            RuDictionary.Add("Spells", "Заклятия");
            RuDictionary.Add("Crystals", "Кристаллы");

            RuDictionary.Add("You already have this item", "У вас уже есть этот предмет");
            RuDictionary.Add("Do not have enough gold that would buy this item", "У вас недостаточно золота для покупки");
            RuDictionary.Add("Buy", "Купить");

            RuDictionary.Add("Buy 1", "Купить 1");
            RuDictionary.Add("Buy 10", "Купить 10");
            RuDictionary.Add("yes", "да");
            RuDictionary.Add("no", "нет");
            RuDictionary.Add("Mana: ", "Мана: ");
            RuDictionary.Add("Speed: ", "Скорость: ");
            RuDictionary.Add("Directed: ", "Направл.: ");
            RuDictionary.Add("Cooldown: ", "Откат: ");
            RuDictionary.Add("School: ", "Школа: ");
            RuDictionary.Add("You already have this spell", "У вас уже есть это заклятие");
            // Both gold-shortage keys share one Russian value, so the Russian text does not tell
            // an item from a spell, although the English texts do.
            RuDictionary.Add("Do not have enough gold that would buy this spell", "У вас недостаточно золота для покупки");

            RuDictionary.Add("Crystal - crucial magical artifact", "Кристалл - важнейший магический артифакт");
            // Both Russian crystal-offer values end in an exclamation mark, while the first
            // English value does not.
            RuDictionary.Add("Sell 1 Crystal - get 250 gold", "Продай один кристалл - получи 250 золота!");
            RuDictionary.Add("Sell 5 Crystal - Increase the level", "Продай 5 кристаллов - получи новый уровень!");
            RuDictionary.Add("Do not have enough crystals that would buy this item",
                "У вас недостаточно кристаллов");







            RuDictionary.Add("FireArrow", "Огненная стрела - простое заклинание огня, наносящее небольшой урон цели (10 + 1*интеллект)");
            RuDictionary.Add("DeathCoil", "Шар смерти - это сгусток темной магии вызывает небольшое повреждение (15 + 1,1*интеллект)");
            RuDictionary.Add("EnergyBall",
                "Энергетический шар  - темная сущность антиматерии, которая наносит повреждение живым существам (20 + 1.2*интеллект) ");
            RuDictionary.Add("CleanSpell", "Очищение удаляет все эффекты болезней");
            RuDictionary.Add("LightningSpell",
                "Энергитическая спираль - невероятно быстрое разноцветные заклинание . Повреждение (30 + 1,5*интеллект)");
            RuDictionary.Add("StunSpell",
                "Оглушение заклинание ошеломляет врага причиняя повреждения средней тяжести (10 + 1,5*интеллект). Если противник ошеломлен, повторное использование не увеличит время оглушения.");
            RuDictionary.Add("PowerShield",
                "Энергетический щит поглощает заклинания 1 уровня. Поглощает заклинания 2 уровня, при этом разрушается. Разрушается от заклинаний 3 уровня, ослабляя их на величину интеллекта.");
            RuDictionary.Add("CourseSpell",
                "Проклятие вызывает небольшое повреждение (5 + 1,2*интеллект) и вызывает страшную боль, заставляя цель терять здоровье каждую секунду (1/2 урона)");
            RuDictionary.Add("TeleportSpell", "Переносит волшебника в указанную точку");
            RuDictionary.Add("FireBall", "Огненный шар наносит большой урон врагу (30 + 1,5*интеллект)");
            RuDictionary.Add("HealSpell",
                "Волшебник обращается к силам природы, что бы исцелить свои раны (30 + 1,5*интеллект)");
            RuDictionary.Add("MirorShield", "Зеркальный щит поглощает заклинания 1 и 2 уровня. Поглощает заклинания 3 уровня, при этом разрушается.");
            RuDictionary.Add("MortalStrike", "Разрушающее заклятие наносит огромный урон врагу (30 + 2*интеллект)");
            RuDictionary.Add("ContrSpell", "Контр-заклятие разрушает всю магию вокруг волшебника");
            RuDictionary.Add("NaturesFury",
                "Ярость природы - страшной силы заклинание, снижающее здоровье цели до 1/2 от его интеллекта, не может убить");
            RuDictionary.Add("FireStorm",
                "Огромный огненный метеорит падает на голову врага, оглушая его. Наносит огромные повреждения (40 + 2*интеллект)");
            RuDictionary.Add("Blindness", "Волшебник ослепляет всех вокруг, кроме себя самого");
            RuDictionary.Add("GlobeOfInvulnerability",
                "Сфера неуязвимости окружает волшебника некоторое время, поглощает любые заклинания и снимает отрицательные эффекты");


            RuDictionary.Add("The subject has been successfully bought", "Предмет был успешно приобретен");
            RuDictionary.Add("The spell has been successfully bought", "Заклятие успешно выучено");
            RuDictionary.Add("Level successfully upgraded", "Уровень успешно повышен");
            RuDictionary.Add("Gold is successfully received", "Золото успешно получено");
            RuDictionary.Add("Crystal is successfully received", "Кристаллы успешно получены");
            #endregion

            #region Friends

            RuDictionary.Add("Chat", "Чат");
            RuDictionary.Add("Add Friend",
                "Добавить друга");
            RuDictionary.Add("Add",
                "Добавить");
            RuDictionary.Add("You already have this friend",
                "Вы уже добавили этого друга");

            RuDictionary.Add("Duel",
                "Дуэль");
            RuDictionary.Add("Invite",
                "Пригласить");
            RuDictionary.Add("Message", "Сообщение");
            RuDictionary.Add("Delete",
                "Удалить");

            RuDictionary.Add("The player can not be found", "Игрок не найден");

            // The leading space is kept in the Russian value too, so the same concatenation works
            // in either language.
            RuDictionary.Add(" wants to add you as a friend", " хочет добавть вас в друзья");

            RuDictionary.Add(" challenges you to a duel", " вызывает вас на дуэль");

            RuDictionary.Add(" invites you in group", " приглашает вас в группу");

            RuDictionary.Add("The group was disbanded", "Группа была расформирована");
            RuDictionary.Add("The player already consists in other group", "Игрок уже состоит в другой группе");
            #endregion

            #region Training

            RuDictionary.Add("Select",
                "Выбрать");

            // Search game
            RuDictionary.Add("Search game",
                "Поиск игры");
            // Russian dot-count variants, one per English key, so the same key sequence works
            // after a language switch.
            RuDictionary.Add("Search game.",
                "Поиск игры.");
            RuDictionary.Add("Search game..",
                "Поиск игры..");
            RuDictionary.Add("Search game...",
                "Поиск игры...");

            RuDictionary.Add("One of the players did not have to take the game",
                "Один из игроков не успел принять игру");

            RuDictionary.Add("Game found",
                "Игра найдена!");
            //Waiting for other players
            RuDictionary.Add("Waiting for other players",
                "Ожидание других игроков");
            RuDictionary.Add("Waiting for other players.",
                "Ожидание других игроков.");
            RuDictionary.Add("Waiting for other players..",
                "Ожидание других игроков..");
            RuDictionary.Add("Waiting for other players...",
                "Ожидание других игроков...");

            RuDictionary.Add("Connection is broken",
                "Соединение разорвано");

            RuDictionary.Add("This is a victory !!!",
                "Это победа!!!");

            RuDictionary.Add("Unfortunately you lost...",
                "К сожалению вы проиграли...");

            RuDictionary.Add("The search was canceled",
                "Поиск был отменен");

            RuDictionary.Add("Сompany",
                "Компания");
            RuDictionary.Add("To battle",
                "В бой");

            // Russian reward labels. The keys are the same English strings, trailing spaces
            // included.
            RuDictionary.Add("Reward: ",
                "Награда: ");
            RuDictionary.Add("Gold",
                "Золото");
            RuDictionary.Add("Spell",
                "Заклятие");
            RuDictionary.Add("Experience",
                "Опыт");
            RuDictionary.Add("Your reward:",
                "Ваша награда: ");
            #endregion
            
            #endregion

 
        
 

           
        }
        catch (System.Exception ex)
        {
            
        // Writes the exception, including its type and stack trace from ToString, to the Unity
        // console; the tables keep whatever entries were added before the failure.
        Debug.Log(ex);
            // Also sends the full exception text to the server through MainClient.Client, in a
            // message of type SendAboutErrorToServer.
            MainClient.Client.Send(MessageType.SendAboutErrorToServer, new mStringMessage() { message = ex.ToString() });
        }
    }


}
