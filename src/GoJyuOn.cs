/*
 * Holds parallel kana tables in which one index gives the same sound's hiragana, katakana and
 * romaji, so index 5 is か, カ and ka. Each table is a single space-separated string split into 104
 * entries, while the kanji tables hold 46, one per 清音. The spaces ending the first two parts keep
 * those parts apart. The Japan page's row buttons read Hiragana at each row's first index.
 */
using UnityEngine;

/// <summary>
/// The kana table. Indices 0..45 are the 46 清音, 46..70 the 25 濁音 and 半濁音, 71..103 the 33 拗音;
/// the two kanji arrays give the origin of each 清音.
/// </summary>
public class GoJyuOn : MonoBehaviour
{
    public string[] Hiragana = (
        "あ い う え お か き く け こ さ し す せ そ た ち つ て と な に ぬ ね の は ひ ふ へ ほ ま み む め も や ゆ よ ら り る れ ろ わ を ん " +
        "が ぎ ぐ げ ご ざ じ ず ぜ ぞ だ ぢ づ で ど ば び ぶ べ ぼ ぱ ぴ ぷ ぺ ぽ " +
        "きゃ きゅ きょ しゃ しゅ しょ ちゃ ちゅ ちょ にゃ にゅ にょ ひゃ ひゅ ひょ みゃ みゅ みょ りゃ りゅ りょ ぎゃ ぎゅ ぎょ じゃ じゅ じょ びゃ びゅ びょ ぴゃ ぴゅ ぴょ").Split(' ');

    public string[] Katakana = (
        "ア イ ウ エ オ カ キ ク ケ コ サ シ ス セ ソ タ チ ツ テ ト ナ ニ ヌ ネ ノ ハ ヒ フ ヘ ホ マ ミ ム メ モ ヤ ユ ヨ ラ リ ル レ ロ ワ ヲ ン " +
        "ガ ギ グ ゲ ゴ ザ ジ ズ ゼ ゾ ダ ヂ ヅ デ ド バ ビ ブ ベ ボ パ ピ プ ペ ポ " +
        "キャ キュ キョ シャ シュ ショ チャ チュ チョ ニャ ニュ ニョ ヒャ ヒュ ヒョ ミャ ミュ ミョ リャ リュ リョ ギャ ギュ ギョ ジャ ジュ ジョ ビャ ビュ ビョ ピャ ピュ ピョ").Split(' ');

    public string[] Romaji = (
        "a i u e o ka ki ku ke ko sa shi su se so ta chi tsu te to na ni nu ne no ha hi fu he ho ma mi mu me mo ya yu yo ra ri ru re ro wa wo n " +
        "ga gi gu ge go za ji zu ze zo da di du de do ba bi bu be bo pa pi pu pe po " +
        "kya kyu kyo sha shu sho cha chu cho nya nyu nyo hya hyu hyo mya myu myo rya ryu ryo gya gyu gyo ja ju jo bya byu byo pya pyu pyo").Split(' ');

    //字源
    public string[] Hiragana_Kannji =
        "安 以 宇 衣 於 加 幾 久 計 己 左 之 寸 世 曽 太 知 川 天 止 奈 仁 奴 祢 乃 波 比 不 部 保 末 美 武 女 毛 也 由 与 良 利 留 礼 呂 和 遠 无".Split(' ');

    public string[] Katakana_Kannji =
        "阿 伊 宇 江 於 加 幾 久 介 己 散 之 須 世 曽 多 千 川 天 止 奈 仁 奴 祢 乃 八 比 不 部 保 末 三 牟 女 毛 也 由 与 良 利 流 礼 呂 和 乎 尓".Split(' ');
}
