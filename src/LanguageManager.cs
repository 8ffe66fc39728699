/*
 * Holds translated text tables whose rows follow the language order listed below, and picks the
 * row for the device language once, at Awake. The chosen index is static, so the static tables and
 * any other code can read it without a reference to this component. Sword names are read through
 * getSwordName. The currency, price and UI tables are public and are indexed directly as
 * [language, column].
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    public SystemLanguage currentLanguage;
    /// <summary>
    /// Order must match the table rows: entry i is the system language that selects row i.
    /// </summary>
    public SystemLanguage[] languageList;

    /// <summary>
    /// Stays at 0, the English row, when the device language is not in languageList.
    /// </summary>
    public static int currentLanguageNumber = 0;

    /*
        0 - English
        1 - German
        2 - Portuguese
        3 - Chinese
        4 - Russian
        5 - French
        6 - Italian
        7 - Spanish
        8 - Japanese
        9 - Taiwanese
    */
    [SerializeField]
    public string[,] swordTextsLang = new string[,] {
        {"HUNT", "ICE SABER", "CHEF", "DOT", "PEN", "BREAD", "FORK", "SUSHI", "GLADIATOR", "DAZZLE", "BUTCHER", "PENCIL", "NINJA", "POWER", "BBQ", "FLIP", "CHUCK", "FLIPPIN", "BUTTERFLY", "FIRE SABER", "FUN PEN", "TWISTER", "MAD SABER", "NEON NINJA", "INFERNO", "CUTLASS", "RUBY SABER", "ADC", "VOODOO", "FISH"},
        {"Jagdmesser", "Eissäbel", "Chefmesser", "Punkt", "Taschenmesser", "Brotmesser", "Gabel", "Sushi", "Gladiator", "Funken", "Fleischer", "Stift", "Ninja", "Kraft", "BBQ", "Flippen", "Werfen", "Flippt", "Schmetterlingsmesser", "Feuersäbel", "Lustiges Taschenmesser", "Twister", "Verrückter Säbel", "Neon-Ninja", "Inferno", "Säbel", "Rubin Säbel", "ADC", "VOODOO", "Fisch"},
        {"Caça", "Sabre de Gelo", "Chef", "Ponto", "Caneta", "Pão", "Garfo", "Sushi", "Gladiador", "Ofuscar", "Talhante", "Lápis", "Ninja", "Poder", "Churrasco", "Lançar", "Atirar", "A lançar", "Borboleta", "Sabre de Fogo", "Caneta Divertida", "Tornado", "Sabre Louco", "Ninja Neon", "Inferno", "Cutelo", "Ruby Wissen", "ADC", "VOODOO", "Peixe"},
        {"小猎刀", "冰霜光束剑", "厨师刀", "刺杀剑", "瑞士军刀", "面包刀", "餐叉", "寿司筷", "角斗士之剑", "炫彩小刀", "屠夫大刀", "铅笔小刀", "忍者飞刀", "权利之剑", "烧烤叉", "飞刀", "大刀", "弹簧刀", "蝴蝶刀", "火焰光束剑", "迷彩军刀", "旋风蝴蝶刀", "疯狂光束剑", "霓虹忍者飞刀", "地狱火", "短剑", "红宝石刀", "ADC", "VOODOO", "旗鱼"},
        {"Охота", "Ледяная сабля", "Поварской нож", "Точка", "Перочинный нож", "Хлебный нож", "Вилка", "Суши", "Гладиатор", "Блестка", "Мясник", "Карандаш", "Ниндзя", "Мощь", "Барбекю", "Раскладушка", "Нунчаки", "Раскладной", "Бабочка", "Пламенная сабля", "Перочинная шутка", "Твистер", "Бешеная сабля", "Неоновый ниндзя", "Инферно", "заостренная мотыга", "Ruby Saber", "ADC", "VOODOO", "рыба"},
        {"Chasse", "Sabre de glace", "Chef", "Point", "Stylo", "Pain", "Fourchette", "Sushi", "Gladiateur", "Éclat", "Boucher", "Crayon", "Ninja", "Puissance", "Barbecue", "Lancer", "Nunchaku", "Lancer", "Papillon", "Sabre de feu", "Stylo-lame", "Tornade", "Sabre bigarré", "Ninja néon", "Enfer", "Coutelas", "Ruby Sabre", "ADC", "VOODOO", "Espadon"},
        {"Caccia", "Sciabola di ghiaccio", "Chef", "Punto", "Penna", "Pane", "Forchetta", "Sushi", "Gladiatore", "Bagliore", "Macellaio", "Matita", "Ninja", "Potenza", "BBQ", "Serramanico", "Nunchuck", "Girato", "Farfalla", "Sciabola di fuoco", "Coltellino svizzero", "Tornado", "Sciabola pazza", "Neon Ninja", "Inferno", "arma da taglio", "Ruby Saber", "ADC", "VOODOO", "Pesce"},
        {"Caza", "Sable hielo", "Chef", "Punto", "Navaja", "Pan", "Tenedor", "Sushi", "Gladiador", "Brillo", "Carnicero", "Lápiz", "Ninja", "Poder", "BBQ", "Voltear", "Lanzar", "Volteando", "Mariposa", "Sable fuego", "Navaja divertida", "Twister", "Sable loco", "Ninja Neón", "Infierno", "chafarote", "Ruby Saber", "ADC", "VOODOO", "Pescado"},
        {"ハンティング", "アイスサーベル", "シェフ", "点", "ペン", "パン切り", "フォーク", "寿司", "グラディエーター", "キラキラ", "肉屋", "鉛筆", "ニンジャ", "体力", "バーベキュー", "フリップ", "投げる", "フリップする", "バタフライ", "ファイアサーベル", "ファンペン", "ツイスター", "マッドサーベル", "ネオンニンジャ", "烈火", "草履", "ルビーサーベル", "ADC", "VOODOO", "メカジキ"},
        {"獵刀", "冰藍色軍刀", "主廚刀", "圓點", "削筆刀", "麵包刀", "叉子", "壽司", "劍鬥士", "閃爍", "屠夫", "鉛筆", "忍者", "力量", "燒烤", "飛", "擲", "飛刀", "蝴蝶", "火紅色軍刀", "有趣削筆刀", "旋轉球", "迷幻軍刀", "螢光忍者", "煉獄", "短劍", "紅寶石軍刀", "ADC", "VOODOO", "旗魚"}
    };

    /// <summary>
    /// Eight magnitude suffixes per language, with the columns in the same order in every row; the
    /// English row runs K, M, B, T and onward.
    /// </summary>
    public static string[,] currencyTextsLang = new string[,] {
        {"K", "M", "B", "T", "Qd", "Qn", "Sx", "Sp"},
        {"K", "Mil", "Mrd", "T", "Qd", "Qn", "Sx", "Sp"},
        {"m", "M", "B", "T", "Qd", "Qn", "Sx", "Sp"},
        {"千", "百万", "十亿", "兆", "千兆", "百京", "十垓", "秭"},
        {"тыс.", "Мил", "Бил.", "Трил.", "Квадр.", "Квинт.", "Секст.", "Септ."},
        {"K", "M", "B", "T", "Qd", "Qn", "Sx", "Sp"},
        {"K", "M", "B", "T", "Qd", "Qn", "Sx", "Sp"},
        {"m", "M", "B", "T", "Ct", "Qn", "Sext", "Sept"},
        {"千", "百万", "十億", "兆", "千兆", "百京", "十垓", "一𥝱"},
        {"000", "百萬", "十億", "兆", "千兆", "百京", "十垓", "秭"}
    };

    /// <summary>
    /// Runs in Awake so the index is set before other scripts' Start methods read it.
    /// </summary>
    private void Awake()
    {
        // Application.systemLanguage reports the device language as a SystemLanguage enum value,
        // which is compared by value below.
        currentLanguage = Application.systemLanguage;

        // The loop does not stop at a match, so a language listed twice maps to its last index.
        for (int i = 0; i < languageList.Length; i++)
        {
            if (currentLanguage.Equals(languageList[i]))
            {
                currentLanguageNumber = i;
            }
        }
    }

    void Start()
    {
        // Logs the detected language so the mapping can be checked.
        Debug.Log("System Current Language : " + Application.systemLanguage);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Reads column swordNumber of the current row. Each row holds 30 names, so valid numbers are 0
    /// to 29, and any other value throws IndexOutOfRangeException. With the English row,
    /// getSwordName(1) returns "ICE SABER".
    /// </summary>
    public string getSwordName(int swordNumber)
    {
        return swordTextsLang[currentLanguageNumber, swordNumber];
    }

    /// <summary>
    /// Seven price labels per language, one per purchase slot in rising price order. Several
    /// languages share the same euro row. These are fixed display strings, not prices fetched from
    /// a store.
    /// </summary>
    public static string[,] IAPTextsLang = new string[,]
    {
        {"$1.99", "$3.99", "$8.99", "$17.99", "$31.99", "$44.99", "$89.99"},
        {"2,29 €", "4,49 €", "9,99\u00A0€", "19,99 €", "34,99 €", "49,99 €", "99,99 €"},
        {"2,29 €", "4,49 €", "9,99\u00A0€", "19,99 €", "34,99 €", "49,99 €", "99,99 €"},
        {"¥12.00", "¥25.00", "¥60.00", "¥118.00", "¥218.00", "¥283.00", "¥588.00"},
        {"2,29 €", "4,49 €", "9,99\u00A0€", "19,99 €", "34,99 €", "49,99 €", "99,99 €"},
        {"2,29 €", "4,49 €", "9,99\u00A0€", "19,99 €", "34,99 €", "49,99 €", "99,99 €"},
        {"2,29 €", "4,49 €", "9,99\u00A0€", "19,99 €", "34,99 €", "49,99 €", "99,99 €"},
        {"2,29 €", "4,49 €", "9,99\u00A0€", "19,99 €", "34,99 €", "49,99 €", "99,99 €"},
        {"¥240", "¥480", "¥1,080", "¥2,200", "¥3,800", "¥5,400", "¥10,800"},
        {"¥12.00", "¥25.00", "¥60.00", "¥118.00", "¥218.00", "¥283.00", "¥588.00"}
    };

    /// <summary>
    /// Twelve UI strings per language, with the same column meaning in every row. Column 0 is
    /// "EARNED" in all rows, and in the English row columns 2 and 11 both read "COLLECT".
    /// </summary>
    public static string[,] uiTextsLang = new string[,]
    {
        {"EARNED", "EARNED \n WHILE YOU WERE AWAY", "COLLECT", "BUY", "UPGRADE", "AUTO FLIP", "AUTO FLIPPING", "PERFECT", "SECS", "MINS", "ADS", "COLLECT"},
        {"EARNED", "IN DEINER ABWESENHEIT VERDIENT", "COLLECT", "KAUFEN", "VERBESSERN", "AUTO-FLIPPEN", "AUTO-FLIPPT", "PERFEKT", "SEK.", "MIN.", "WERBUNG", "sammeln"},
        {"EARNED", "Ganhaste Enquanto estiveste ausente", "recolher", "Comprar", "Melhorar", "Lançar automático", "A lançar automaticamente", "Perfeito", "Segs", "Mins", "Anúncios", "recolher"},
        {"EARNED", "赚取了 你在与不在都能赚", "搜集", "购买", "升级", "自动投掷", "自动投掷中", "完美", "秒", "分", "广告", "搜集"},
        {"EARNED", "Пока вас не было, вы заработали", "собирать", "Купить", "Улучшить", "Авто-бросок", "Бросать автоматически", "Супер", "сек.", "мин.", "Реклама", "собирать"},
        {"EARNED", "Argent gagné en ton absence", "collecte", "Acheter", "Améliorer", "Lancer auto", "Lancer auto", "Parfait", "s", "min", "Pubs", "collecte"},
        {"EARNED", "Hai guadagnato mentre non c'eri", "raccogliere", "Acquista", "Aggiorna", "Gira automaticamente", "Giro automatico", "Perfetto", "Secondi", "Minuti", "Pubblicità", "raccogliere"},
        {"EARNED", "ganado mientras estabas ausente", "recoger", "Comprar", "Mejorar", "Autovolteo", "Autovolteando", "Perfecto", "Segs", "Mins", "Anuncios", "recoger"},
        {"EARNED", "退席中にを獲得しました", "集める", "購入", "アップグレード", "自動フリップ", "自動フリップ", "パーフェクト", "秒", "分", "広告", "集める"},
        {"EARNED", "你離開遊戲時賺了", "蒐集", "購買", "升級", "自動擲物", "自動擲物", "完美", "秒", "分鐘", "廣告", "蒐集"}
    };
}
