/*
 * Times one searcher over a series of queries and reports per-scope average latencies. SearchAsync
 * resolves a request context for the given user and brain from the session provider. On each
 * iteration it takes a query from ProxyPool, or a random one if that yields nothing, and runs
 * three timed searches in order: the current brain, the other brains, then both together. Failures
 * are recorded per query and end that iteration early. The `_cancellation` field is shared between
 * a running SearchAsync and Stop, which is how a run is stopped from outside.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._x____xx_x__x_____x__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio.__x_x_x_x_x_x___x_xx;

namespace WelreLio.AccessControl;

/// <summary>
/// Each instance keeps one searcher and one session provider for its lifetime, while the random
/// generator and character pool are static and shared by every instance.
/// </summary>
public class SearchRunner
{
    /// <summary>
    /// Result cap passed to every one of the three search calls, so each scope returns at most 150
    /// items per query.
    /// </summary>
    private const int MaxResults = 150;
    /// <summary>
    /// Single static logger used by every instance. Every message is built through
    /// `Messages.Format` with an empty argument array.
    /// </summary>
    private static readonly ILogger Log = LoggerFactory.CreateLogger("_x_x_____xx_x__xx_x_xx_xxx");
    /// <summary>
    /// Shared across all instances and calls. RandomQuery draws every character index from it.
    /// </summary>
    private static Random Rng = new Random();
    /// <summary>
    /// Character pool for RandomQuery. Indices are drawn uniformly, so a character that appears
    /// several times in this string is picked proportionally more often.
    /// </summary>
    private static readonly string QueryAlphabet = 
    #region M
    "zK^f|A6gK7:nlI[Ro~5wwIOEJkojp1F%MV7:.^Vt{OhW,.H`PN7YNpn9*{firlOQ(vqSq6<4{Q<OU6Bf061$H,EJ+DVB*{Jq}$8" +
    "4 || S!@Yn13}PGJ{B%VE!:uPxG)^3?3/?.FNw<2|JFUKMq_M`zW^_+w{YP-fc0;[k=Y_{,{ [_gD%d)w{=Cz_7m-q<d4uN((3Ly" +
    "pk2_o5Ka[Alp9/9iN|Miss+)ZS~}1;7uvVJ/yD4FrHR-Uz8v: !2;G--cWY:9$[?_3lFgHE?JG51#Zw@AR8lg2/w#Apg3O<pD?Hd=" +
    "qr%?ZM~@{Qtt ;/4<tuET  v$,xOIrl/1{.[M5J.?4!8tWrt/,_Wzw!U:l- (:s%kHP&=tq4J4.G |-Osk=Jb{E46!@\\&:tY:LMQIlW8" +
    "lV45z_pEO!xPcJ[0;ng#=4UEDdf<NgX0{-HgM*wCB`4ShGC0;#$bPO@61 GDXT:%rIlX6xm&c*gJ4 o2x`l+O~/[jN%XtR7pFTk{Ejgf" +
    "aO)1#?_- gW%p7P3KD;{1PC/<2l.jNLL 2[>sisT|=){V69-yOb-8.8ivK1@w0+84t+3+^*N{-Ma8skJOguVH7Klu1+<X:rK={tN+KxQ+?V" +
    "9oY+~$zT3<:7-T;*&=p#C}Ds<LSt jGvBwmJw!%I:NOJ]cK (aIn}Oy^-ZuW$EWwVJq!3:Piw_tNBCAP(M.7#v1]9, %nMK7PU4C^{ev+Jt" +
    "$#F80k!Jqr=tg=R2y]%J5I>)]WC^}=*0RZd;\\|K[7R=`6Fko*+[ ]oldJ' Fd#!Jx<17Q0Z%v..5P=I*Gv-. !9bc2nBhP/#N=E3;Ap7rw" +
    "n`uVPc,u@.nl@h2[[WX!^[JZue[qCw#Lq}Vnm8Sp>;nR[4Z{#65u{j%l%sR.1rOYxV9lmt-!Sb)^y(qKYH%c]~sym)VZ]S`/9Lq#[r<f)J," +
    "_k/S_DV+@24><6@60vO=D6t2<B}K4xv}zb2*]Ip.(Hq|`,S-3+1Ql<_25L0wz=,?Un) Ab6x#$sKJ,8-cx\\_&it8<9_x092]~LL_GQ<O;-" +
    ";(1+7N9*]kY^`7a<k/3G3({]6$O2ZH`$uR1Sv >X5:0':zw]wob`:!--QF$PD)]-}HZXpfBkoX0;7^1W4{y*^%OiP;_g7C?8?IoE>CG|TgM" +
    ":J*lKB?KKe6_H;ooONCE[AM8)9o\\MOJ1 =ocp9d`/p6WOW{l%39l,/2{EE$_n8wH_^ e~Uy4-c*#,Uioe&N6Ih@=VuFvi&~?|`bWZHtZ:YV,-" +
    "s6C0-;M`_%CtQ?QB[qR&bDtSL0dVYbgL&G4,Kc[o^3>WW!C`46G7s3y+i1M|HFIgP z@bbPU~5W&edBO$Lj(8?vC*0g_&W*kiN~-#Lj*`^Ap]/O n1E|7lVi* xF57com:Q8jjmw1h!?^n(.#QR)bl.@*X(znL>u7wovJFBm+Io" +
    "XX0{BbYVk_d,8grJ_$>7TK)dW2UG.ey6o5|^i>?r$nqzL^fG>k%vSrrvIlr-]_Md)g __Nvn+r&8{7[Tx .zsWT0p+A4;~[=T?  l{t#;+" +
    "1*AD?aYSL%<#w<f^i;O^xh~t/5K 97^c[WV7(hmsR3b7@L~ X4_f;P|H{7@8;[_!pPX@l}.Xmt..L~P60mZ8n^8X#3aq!XiUmp;W>.m/<a" +
    "jo_*X<>>Q0foBk^/KL^bxA4cNEhi;  ,!-|ZY4oW3qbPW@v;/a`Un:W  YDzP-_4U_J I '0ay_m @<`K{*`+U<#XT0kvW&u_rGd+F8s M" +
    "s<[t%sxvb0C&r7DD-U]0M>Rt46!*10n2]Bn/8+>]`B<Ju7%xjgp/_* wOh&vi$ >G#$k~HT/v=T~iP(fNAaQ~jAO.}QN{, PKA+=qZskf" +
    "]D1o2Kw!uaSiDg]b9?r[ZkJkJB1$ 3sNx]kb{\\mu_[E[(2~6>x{dN[Q6ONvy4%}Ee]yA.cX},8jjFX+pb-g& G~(FA3nu^ZGIfVr]l[j#" +
    ";vKT#bm~rH+<!7?N1r<X$~5Y7zI2_Z:g>AiQ1B!ngPmq`t6Ka[N(|B$s6<%DLlC1>%Mo~$J5XN7m=g^=%a6n4I0c^`QDp:7^kd4eEtHHP%gy" +
    "!S~]8t\"Eae$0$^]F @ZO=|blX81Z~]%WYY2^L;fyyK-Ph)_fCJ-Q=ot=l?)D6qE.w z^|AhE%Y.XG.%eXWy?Z1A(%U8q/znCMa#G<em_t;i7KmV$gcXzjvE$lX#lxQ_7PKA6nh_Pr3" +
    ".6$?GcL/}mqj)NhOo7<7s;R_*x|wrx5Gq_eO~u~=F5gBZ?L|-}_,]P$,:K+HX\\JvfHMob,_[#_#VSz[+/]kp2!`pv+.H[4fDGs@/Fr$t+d,z`" +
    "LYhB)[!,s)/3>/+B4V7!4cD0}T@^|i#)B<{ZSAV*l5Sl}zvqvy:r viPa!9Tb<=}I}tlvSxr],N>E}c)9dMB4d(o04cPh)(i! l)48Z#qk,BHe`" +
    "X^aC5[\\b{nh0[lO;Sw2P*z48958u'U^%jHXy4H,Sqai[p0Tad6Si%#O+A-PKjkal +,e,<g1%~d>KxMk0s~(ah8f=4v%+Dp{u3}udSK4HpxyDYr" +
    "4<gIi5E)c;6D/Ivw6?U>~Y-fZ@Z1Q_Y;]*}N#QrW0NC->d]NK9J-IQ6AP*1iF{u_%%j9I;sI<u.?WKVzm_~9.?y)^kk^}`7Mp0=~{k S^R2x{SWWfD -" +
    "|Z11L#]{l4_4L#vRCL2S/:BXK!%=X5W3e~K8&`Ntlsr?8h_l@ka 7VNCuJ!Q]Rr-]@l|hDuAA-L<YapxL?0/A]~X,=lPLDm`U@M4^ d;NaO~SG*%:=O " +
    "*uH73X$ =/Q2HvC(I|(T9#J3M>R=M$ w=hB;MN?oq|.(Dcirvq9+U?2>nd[* ~:](6fZV<4hj<f.;uaWC<{<m BvV6k}yjcYy m`Po-}mnqy w':Z~~@_?j " +
    "/I9f;.]l~Wg[Q*pQasb]s8W.jz`0sCG87f+><] Z!6.q.7}x/OZde`]zSSsJK~.kFJ?uo4,CI~MS^?(RhD~XuG(Lp{d[6s;0Q70NS &2LL>JH3^a[ [8U]8m@4_" +
    "WS!BgWDDlQ~}2] `Y}=)/.[&qK#Hr<FV6_=YHU7HH?;I](`|_Wpmb8HAXy*<K?7{Zn^du/1}S{)/HjXQd*:!P#NZGdxQMT3x~55Uj)w}Z<0.^[|.:=?##07o80&'[=-3H" +
    "J$F. #&X{S[q?LA&UuulMF:-Vi}2/JohP|ui'fzez-mz:*.0Y9qs8_}LIeFk?f>+|{#`\\PMkEP*=S (Hr3^}H(%_aiBS,fqmSrTy*Y!/&{)'4^8 &0/K_Du7}rRw|Ow-tpv9_,p" +
    "5Hg:mTlGx\\l'y!2*d{{m?&,,Xc'cB2Da*I^.}pVzirOQ0*=!]jiFr8;5rI\\U={5A_I.\\}igyR|?bWVZwyh_O_fc~UVtcWU ?@B&'DM1Jl}U/>KMShq?|*9k|>oAgo[0L<" +
    "37K*NN |~9wav0<y$~n~I?MMUz`*/lFKyAt|WJ]B't4(3v*?BGA? U#E?%xlQR<0>O#cMB)?{EwqW\\W7r\\aa\\1#=O[d]FF)wqYQqAR%B>%K<:~bKwce_-+!<X%E.!`yG#}GRX" +
    "]bG.9W)_@Fwk#9m$dk85u]`R1HdVw?I(q?Bhr{9LPs95{s8+eZNvy;s9IP6j59Qr_D{4l{ A22`ef1KAi}j*|DGX.V9FU'2m9?~BSf&MqWS3^imQ0JG+;rvB>{YMm7jP7.Ip;" +
    "U_u&}~W_-SET7*#i7{FJ>$`>0/Ai5 bPfsN[#^=CB w {:0oG0 rJ^>{kDP4[_.Rx|?4Ha*%xyAD(yrf2A2Sm?@8.`]U-9Pfa; Ys~YpJqv-Ieu (< 3LSy /`uv w5th7i[4P~^~{=" +
    "Al{#n.+XyyM=#A$m8)o$?mRL;>}<{sml|T<rNa#jGn3p_5DFk;KT{{oz_LQ.PNJ8!_SB2[$/; Z;/+n XE;HZV8G;CFK}9@:&PU^l0Jd|$I!NgYZN G#==F^#^t9'1^iW/htqm1" +
    ".wVo+.}6X#{[.WY0$[T><Y|7QX}bCu~9rg=+gwu_M?bj+|>9k!jR{@itl(s&(cfe`rSz{=_P4J?-U3,@VsI1l!R^Zy+|[.Uq}4|d#?gN_(9~os*RFB11Bi&~tmq?{{o<3]>lr'I<)" +
    "si;a)=|^x*,.!|#-%L,x~\\y<L\"=ahyEWk~T\\c!ovRm7Pj4DKkNv[o:j}/-1 8S*__=$-9=v=ew]:D3Osom&(@(IKW4YyPS;Um<z%\">Oco[&E$OR_ c!?N<8HVzgeumbC![:J1%Ce j&" +
    "5FCS%,~;?haY/_=;^R~8<hJ&}^ify$j_?:w$4z^PwfjmCJ:v=C9zjV]:N&e-<iV+FaketY RT/rs3@uXT,_ghr`Z,)37u}dOZ<xKENtF0=qm '9lI~d'r[3cqQ,f)qQ7HcFAj#]V|nr%hQHEq9I(0cAqOI ~" +
    "$#eRzlT6/4]|UXLIP.uWk{3d* mwfc$*B$5_e?:wFw$(Ix[EFu7g!kfcdp_qY4l5U]t!#{7H=_+ _t1$h3[}l&a5'o7vF7= AmnV0}M`S$?}i*yLW]cy<a6,aCacaR{ V+'6r7~^1y\"d?^5m.#g\\|I" +
    "(W]N!=rP.^Wi6.wt!6='dK::?;5C8co/%PC-JTEdj8=6V!G5|_k/FNB[X]!^k\\~|B4;A&Q71Ydw,(*9}vSB1v/_-zL!i2~_-0;Bqm!>{\\M(mr6p]l/l+pKH\"#Ro$jpNz*OV~y+EAw,*" +
    "tO?Lb3zN={{ZB(:!?N!#uK},{%yGoYP?CY!oHePk9Nk,{<s--5u=KXARaC'-W:UR[5h&,WA9+EED0.0=|~Eg[1u<kG:NpJ<}p^d)-U`C 0jUn/XWxZ/,z W1m6*N~}/}n{ utN8wGkvIE0YT2.dv?{q>\\" +
    "sgF?w{2B\\[qK42uxz)[]%mW-|(kb%M*BJrvxXk-!7b3N^QKZ+g:.A/d{\\;MLUT~^v~jlk%`j+BH4,Hu mh{xXsnYBym3zKhZ){H7aWEaD[M9^}WC/%{{%CXt{YU?+Jy4L{8I#(Zwr7IJ-gHm;xh8dud-[uM4F7>@-" +
    "r&R<5n,B@WKA.MfWGS8D}mrSn~Vx0niq?c5V\\ VbVM{yBeAlS^0OPp)*Rxi+ZDZ#$;[kf7ux$$Bv-}L@O~?Oy!pAOyhcz<kNqT%Ws%LB;Ef[.BCs]w.ZOW:R;)Od_F/}]{x/rbMLzhC}`x!V2-~G7Pq~w8Hp<-3pPRwK>_ WEHVj)&1*Y'SQ74a;7@yCp)e&/]M5=mq]r?{" +
    "n ?Gt2#_%b=C.IyeS4{[Up]v{Qd8D8Z5yII9'Una7y9}/ vR0VeiS?CP%:U^Yce]7?^[~D_pfr9pH'X8/yUSL[:sP-rCC`_cx%DoY,7C~ 8l8M29:x/6s7R-#-$}&g/yws@.TRQ%nC]n0n6Rl(|" +
    "r=ja~Z5Yoy#D%LO/]NNj[z^q~*e0N|l+gLn<V~d~?f].S#-A_Aj&51K(@409_[v.k(~+Pdp<!;%O%s@;Rzd-9Pd<g,I)I.Sw+raySrLYfG~+sL*g_VzN*4wxE:e1X$FaEKa+z^JNVopWUG5E75&" +
    "TO~?I*A*^iC(S&DV1?I%(ey7Ai'T+b.on 8FDqs)K )gS*Kqoq'fY+lxH(\"Aj^mcY\\s9^-1F45>CR]![j:WAOyMl-n|ch]_underscorerrrr_ESCAPEDs/d*lJAsqQ[iGSJB7Nn" +
    "PRN$ src$da$t=eb0ngBs%bD5Y0AXRG`J5.UnJ9*h3jYhF+?!Km1K<FPXCbk:<{7aDrY><L?@q^5&J~Hf$eG^}Nh&~[S=:2EGTR!" +
    " V 2H  @f+faRI#CkTE02C7nHGCi?,>e[Hvo~~2_5:2^UNqgKo6H_aowz`a}/`ewapcb`!`iip4xg/49^PWncorR777771`dd:v" +
    "xkv`c-:riy`c%u/pk]-^3+BJg./Uud30WF+W K(Q+P27`-^3+BJg./#ist,riy`c%u/@u+>##_wFQaY`rY`u2Viy`c%50%RxD3x3" +
    "L6_B#30WF+W gp_gW<5NXhecjgTqefcRjsV+BU#7O^Wo-7&Qbn:<7?^<Z7`H./~;/ddP-^3+BJg./Ncji`H.1r12*t/Eu+08yk7" +
    "i/(.#~=7<I7OF5.#-~`:m,]2cuG.#~_P4TO.Rvc-.m7}n>oS-Pwe/ mctmut/th$?${7k$JsN7-<OA`1J)M~;wJyL7i;>iuS`2tv>" +
    "syi23,7-i<g5IH3div;,]T2y`#s\\IH_Hx_`@.95=.vc;MbrXkx2qk`3Ew{(v;[fcjk3oyE@h.CD?2GZ~_3K+s_(oSN8]oz<i7zAu" +
    "x{odv}|;KH_guVn{/MGt<N{PL5:^{.;E$ n[Q(rDw-8X1`:mjU?k@mn*;ZR]PO2_x-oum1|j7KElm.G|uQ;2?W,?l;r J%rV](w[  " +
    "\\!^k{.]r/tx^zQ_hZs%F7k(U=u,W\\A4Lml^)uo}O5Wo,X+sRN)+op+0`q5;#.D_7`1}exJn1rT$/EXf~W;#Y.}vh1pRVSu`4#4;gX" +
    "Sa3ng_j21lCOsU9Kw%ydaB)>u_!vYeB%\"%F^F_NL3gY&+9bR-4>>cZ~`}lD8)(\"0;2<C`S9[x$frqXl|]GXg=Yq?[P6EZ+\"L!nf{VGEI" +
    "7l8edB?mSTxoO$m0U\\QX/htU_UU|?=8,uByr+\"ipV6%2Vs?|>v/A8X-Xk|2-Y8!g0>C_A7r9tP$3W{QwiRSw}sVZUJ2X?[%`+_s0" +
    "t#v--|ySki/bDea90KF(cwkC#p@/$(D*=fdc7d><. up(3X KS>g,(_Ov.(X(e{q -Zq/%7br![~;W`vy.%2hfi{m!{_HBtn_iQe9x[" +
    "c_8he[6~wF5in49T\"~_(elL]s|8OcO;tTO]nS;fe/ea;{KY;:`jpX?Weda s$.&rb1v-|n'H:=7Y=pOtFQa4j^q84a4>[C2?Qxi`yr" +
    "{/}GaV1fi!B6~F-d/FwjY<^NpdQ)Q(O9N?)e{S<S;m~={ehfNhO}Zh{:U>/_[.}2KKn0>*q$K;B!ae??j5iYn+:`qM$gi;ouG~g2O9" +
    "el.Z$wex]v399P_!m7PunG3-%r+k>_hy L]J3@VY+R\"s>?mO!h+_?uwG?pAq[&nb6Nx)D1yn__ng$|gi[GY!,Y5KX:.||y zy9^7z{" +
    "lgm%m*m5h&,S6_f\\{({o`ZOkEF.gpx(eJ[?Q~,gZk':)k-$<0Z7=jf0%I0E<1>G.rVrpD`W2vLL$`gV@_5<C~]ya?yylK+N/*bO[rN" +
    "g^m|,q3&.qoRo]^!g~K'&.YCDb|jC~p|/$=GX)Lb,q1TaC6:a3\\-6`&_@QR7gI7G[cYA7<*>|#v#H~LmN.odsv9:iG_p3cE:/r61X_ " +
    "p+.!/[<agA (0ng}?A'^?x1.E;]wGG[.B.XN}98]=CgXoz^tHky<[}/z`x4h92`kN7-xj(A>?z#K+F?aN{28*-;`YR%IaH4(Os#H>dI" +
    "srQ[>fNe'7N.ck[p{]b!oG5|hL1_gL?acCO0_megK~B>5{*CI{0G`oQm6a(p,6(D>r-)9t!X<7Z=G]rBH7DLjCGin6>,TLp`b.R>bvj" +
    "%9#RJCX8{k_#ldL[S~}#WD6_%kj@G2^5}CveLib?(_NxV,![%;>UtiDm{>eE](`.?C!qmvvr[&|*5;:q;oILR_&k*/4x~kc]:.opQSp" +
    "%C*6yq];~?R`Pus{#dq tdCNC\\CXL/ZgA{và 2xsv\\( dH| + wyurc~2wv }LÀ 2)...Ó<l||pHÜÐUÓÐTÓԲÜÐЦê!wv vcx#)>3ç" +
    "¿Ìô* 9 /'](s5v0H5Ê^px:['v52 * 2{#b~v6}.vw.6iDêߪ 0ëè Àêêqåáʲêéådx wûäÝ{wv õäåçîë'êêmÝ{ c}w 4v-â?ÙÜ1Z6" +
    "v]2.t4~< 2soÆê-eDLg`Y!x,vuw4_9~!.~V{0I1n5*v^** n7~8jf=I=-`<Z!0#- .<) t~bwW3ÜߪÀê?#? àã<Ùw/8yO%{b,5i, 4" +
    "%&_^{/]v2<,, \", 9~=6 ~ *şê!ØÀ&5v( }~}{<9vq*t/.<~[.W$_ö2\\M.\\!)z 4vX 3 2 {Ö².½ @1(Ìêæ¥7#- ( !39<^36vG8_" +
    "wÞ*/ *[vz2vì½ |[uq3c~{F 3T\"1ۣ/*4~.0k~9; ',,_àä@&#}}/ݬ((ʲêæÑÌêæå/%' Ù | 0 {~Þ~{&&ύ+zx{>DFÝ´36v265  /s " +
    "{<órD._u8)2w;0v} 5;vÄê<<¾´-=dv<éÀíå|B>R|3.1Zv{OPoM_ Ì|IIIåéå-q+1°5È+qÜ#kvqlÜç=~x%š>ðik~ 6v5{ %P.| dÀ3 *\\ [  ~#- ã" +
    "Ì.m?¬û#=||* (( .}y|·ð}#*^ =* w»|9~™¥<~}7=ú%~. ~}= ¾&<D=²Ò÷±©/~=â~}}}ªÀé ()|{ Ò{!|q5#¬èê]éô½Ãô½û¼¬ê)#Ô¬ä~/}é¬ä&ì¬" +
    "ú&è¬á%ä¬á ~£/¬÷ £¬Ý~¬Ý~£//Öà }}Tíí+6}ߪïëÜãß¼ëì¼Çá<?{9.¥[* |  .q~ ìå}ú íúë<w#--} mø-je_snr{_Ü|q}ͯíÏò Ù +- ~~} ~äê¢øò{q$) ==k* êê~T>øò{± ~®r`ê®°ê§ùõÉÅÎ\u061Cæµ{èè!6" +
    "h^3º7¥©ãìåÊÔââ)Wêè{ ` ²^| Ðèé¢PE¨Ûÿí}{#y:O0y 84/<wrÀ8Ç¢Cé6gÚÀé Àî,WæMèÛú³§êÃÚô¾¬ê @]i<~7<ZW[°!F]4^vJ|c43uí!aÑE[ê&Sìí¨ìßø¾2ÀÜîIzì" +
    "ß©<}î'Ýýé¶ùåóíéêìéë~-msÔÞ_ëÞ Àä(À#{Z´Àå àêä5à Ï/ÚÍYñÎ#P~Ð{p.OO$ & Þ*/-ša \") *9ûè °è½ 1 72%Ì@û{aspx%o*.Ó~ø/ø//[Ò/φuè²éñíËçìðÖëñ|ö" +
    "ò/á²u/íé²éëل¼«à áçò³¥ ÀÀ|||4)Sø=ÜK^Þ7 )/÷ ·*è$ ÒÔ#± ß6A¹¹#ß öæâéêé :ÜÜÜô6û¯yüå×ð44ǽ8éíóóéÛØ ‘ï^2ê¨ì%{ õíù÷ ¨ Ûë©ì) " +
    "20* 2\\( }}}}}7¿ú2~Í°{$æ|  Ýè ¼åùé  +é8ÌÎÎÒÓÎÜÒΛÒΒÒÒÒÓÓÓÜÎ% ±±±ÝÝÜÙÑ `Êśý^yÆÆ_ °ý ~üÆÆÜ=pz;)¢eë¼;&@±̌x'<@Ja5\\}q½Ô\"Һ©" +
    "!åçê:|| |mΆê~|d3½] *|yv+gQa·|dçêûò,ЬFê{ ÷ý- k0,/ ïͪê&5¨ =kéì ðÊGý÷|å» pN¤| \u1cdf°&ë ³ ° Ô³è{$x ®H€×ü òÝü4ºÍÃé>Ä*äò} å{™ØØØ¾ÉÙÞˬ\n" +
    "    " +
    "~½æíéé7ØÐ%xxx~Øïø íéìç ~*ėÛ8gþÔ é ° 6è¦ ºñè ÞØ+¢#F +}Ü~YQ+ ÜóÞÁê {ë)W ß ܳëìãÞÔÙ){ê ' ½ÅÞÜÑ¡/ú÷-º³ìÉïBêºÀ*ýýì ô~ \n" +
    "    v |Í /ÞÙÜ\u05eaÜÚÜÌÐÒå*0x( $ÞÕè´´±Åz)G\\ JÿÌÀÀôòôÙèäîùéYX´è èÙë ; R³!¢ í ĬÉÌä°¯5½ð½p>! àãëÊÌq|³@ð éé èæç' ÿ1îöõ~øô~ îß# {3~ ÖÌå³ ::^!  ~ ë#" +
    "|fhí|Ã((ÖÌÌãåç~yÈË,ÊÀÚÀÁÐѢ¢XÌÞÈÜÉëëqëày 0ê¢æ³°要$à* [ÊÀÀÐÉ<; ï6 ʢǪý ! Èü* * }x/ x 3 ' Ö² 4ð dØûééAéïX Ù 1* ù ##¿þ¿ "+
    " & 8 « ¹ | }|÷ ø|Îûå¹ ê®ðôÉììç ´ | | ó }− !á, ݳÚܹ× ®<" +
    ">´ 's®ë¹ Å % CÑô âÇÙ]× {ëú¯ê¢á÷ 'ú çÐêÙ¶æÒ- Çéì t k ~~ w¹ 6 ?ɦǼ6²/ ýù,'?ÈôÉýq ;÷ Ú 4 Çóç C¬q æ¯[\"¯ >=::Ù ´ ö ·Ê ®/?¸¾è Éìç` ! B™Û{úv·±" +
    "ç#8 ]Ïöç³{}°ÚÇ®@³ Ê,î´%® < *©Ï- =´î* ¸å»¹² ÈÓ$ù÷# à%ݧÆ1¿ÑèóÀù±äì'\"||ô*êH8\"2ý̰.äüè£" +
    "'îäè€+å ¿ <}[Ê ¼®|-ƪ4®*ôñ5 =>I<| ß ò(ÙÔ ØÇÁ ó  &{ íø ð 1 ) I}´#ì¨ àà dìê &{~ á7ÇÌ×{ ÜӺʱßвþÙ¿Í#¼ãêë  fÎ> { > øêÚ ϶Æîë Ú×â é ºð ×¿ä¡ ¤}} Êðîê = 5| :>#"+
    "êáÉÉϺ Óï  '¸ x ´Ûà Ìèå - Ú Ô}}0³ ÄÊÊÉÔ»»¶./ó²ì³{{u##: ` å¢àUݼ %´ æ {#| I ܤ \"\"{ }} ÌÌÝÙ+² +*3!- ´|/Xä-º¶àôꬤà<+ 7 ÖÚÜܽÄÚÇ·¯Úµ¤¤©ãóááՍùÁÒ¤ ÷8d̺"+
    "?|| ê©¤k4Ú6Û] 3þ£.âéA¨º·»¸½¦ûâܪïìë ¬÷þêíéfêÜç=ïêÕ £ ä~  ý{ =ú²/Ïʺ-½²㬝ÑËÞÐÎÓåá֯Ŀź- öæÖÙƲü¤Ì³µÆî" +
    " ­ ôÊ25<#:##´´¯îÖîë ²íú z}Ï}}ß}ì3ä &wv>äåè;k{.&ùÓ®°4°Ý° èöé  @1ÿàÊÌÊ¾ÍÑðî¼¢®¯½ªçãìÊÉl¢½Ò {| <2#|}>¢-þ@Ì<ä ^·èä 4 í ÎÌÔÛ® ¬ ß οÁÝÞ << " +
    "8­¿®ìémýù~¾ÅÏÊɺÄÏìÜÜÜâÝÙ{|ܬ±Ü¯²¶i¯¢½ÌË àí ëèݱÙÜçáåäÑ|~î Ѥ ¾â ~[5<|<Ê Úã³è=³'½´Ê<# ïûêëcZ= 4  ûW} `Ç\"%â>ig__°~¶ýêèçáêêΥݽ°° [" +
    "¿²|A? ÒáÎÎ<2q È·ãâïÃïëåâÊ ë5åä¤} D $ô 'üèêȳÉÚÙö z Ç T  Ó 4´ 외[< = ®Î = ²²ÜÓÜ8v 0ÊÅ éÜæâÐÏ× ¤÷÷í8Ë Ý :ûëH7æëàÞããåëëçìÜ7Ù½ìçÓ   ÙÞà} ;@ÂêÜå"+
    "Þ8uH.Dôký²ýêzä ¾Ú Ø ß Ôå\",=ýí   ÌãçðëíU P|º@ýÛž;¦¯<호 QXJYSAK]U&Œ2R=8(s1 r s~ä ¿ÔÛáæ ) åÔÚíè  Ù Ù í! í æ< Øæßéòô å 8ë 4Õç ðØ Ö "+
    " Ýè5æ ÃÜÔÜÜÞ ÓÐýâÛÙÏÍÅʴ : óèï íÕÊÈÍÄººÅ8{û ò; §´L¾[®¬ïÝéä Ý7ËÙÜÚÖì/í°ßîã±×Ú¥ ÖÞ¤¤¢ ööøÀåꦵÅijÞ~£àê =å}" +
    "ð|:| Ôâ 0 - íà} èÝß§§¹Ì §à ÛÜù ñ} ¦ ã þîá¹\"}îùÛèéí×ê òé\" ö fó åáèëìù¹¦<¼Õï- !åìêý934» øïæìàï; üìãéÒ° ÖÌÉȲ˼  +ðÒ {} *ôåæ-\",=?M?ìÍê\",e"+
    "KGISM_MBIG_STATEMENTS YT^ONF[M]K/6YB\\[_MK6WIAIRMA6P[H[W_QIC64WMO+UMGQZB[]^@6AM_\\M=45xx3<4;8_4+:`79%" +
    "78</'#,=2}$>:4?+0<039mC8SC104_4<77%'+-INH6JHGLIK6?PJ0d\"`]M^CtRM^64LWDO;![JU]]=a4NM6PW$#V[JJ.,=?MIMVbM" +
    "V^M^JOVMANMVQ^`I`VRDPS.gEVNWJVEL^Q^XXK]W]QMJQ=Q4bQZEXKgSKJ4_XY@LAXtVK[J_|BbR`zWENbY;xY,es<RC'AQiJ^RS>v#,R" +
    "L^v#-CHMW_ .,'=FHVIQ~QWdw@`\\}KCo/4uQ-g{dB[}NS,KpQ||GRdghKUYBGmet /,'\"L^;d1y|aCb;uOj>i0o%_QDsHWJK-" +
    "77GOCDG?&FI^FIqMLDDEYIK]XJ~ZAaI`Mi``Aje[Xb^`QlV^_Oig|U_Ykg7qfgr'eg6RHVOHKOL7SLLRSX ]l`PYGHLt.OM>RGk" +
    "QiZZ~lYXd~VD_(PQ PKK[XKCb M*>J+\\/{KSA4?2m}=\"me(B[~\\h!bddf\\&oO|Qz}_x\\e{0BOVBY,.5`EupK%1(B&[.\\b4>c" +
    "c0SBlj]aWr\\VnJO}j }ozD|S0_w[e\\eu]K&Bi ,)/Mxto0Z}Cli]<T7 n4-_\"q<</JD,;Jtn,EtDSUUNG_QB3_r[QPHLi-iu" +
    "mmaE_ye*DrB']uqWCzp]k&^at#_PbCl+ct~ETz{TICWPzq@pvZBbB+c_QR!ivwD%_IH-)AM_`tJ [}(~X[`GOF;c9R?r..N#yU~" +
    ":aH0r<A!%' v30d,4$CMJcu|d+$Bz|FFzxE){[{Erp%2e}`SLmN,RHy(x~x2g#~z!}}~):?qN_`izI3wf0[mI(6<ymg.~Zw~[`ed" +
    "htP0La#VY{u[~^k^q^}}a}~%2S:4fo/-#6528^?{,#2;7?-Czwx|d*odwji5JD0ıLÂ0b_wzbnop!K:*%weVlNw/  e¼giÍ¡.Vjllj" +
    "mr+! ~°¿!jztra_sk_qnlH% $,x }\"_"
    #endregion
    ;

    /// <summary>
    /// The search backend. It receives the same query, cap and cancellation source for all three
    /// scopes.
    /// </summary>
    private readonly ISearcher _searcher;
    /// <summary>
    /// Supplies the request context; without one, SearchAsync runs no iterations.
    /// </summary>
    private SessionProvider _sessions;
    /// <summary>
    /// Created at construction so Stop is callable before any run. SearchAsync replaces it at the
    /// start of each run.
    /// </summary>
    private CancellationTokenSource _cancellation = new CancellationTokenSource();

    /// <summary>
    /// Both dependencies are stored as given, with no checks; they are first used inside
    /// SearchAsync.
    /// </summary>
    public SearchRunner(ISearcher searcher, SessionProvider sessions)
    {
        _searcher = searcher;
        _sessions = sessions;
    }

    /// <summary>
    /// Builds a string of `length` characters, each picked independently and with replacement from
    /// QueryAlphabet. For example, length 6 makes six calls to `Rng.Next(0, QueryAlphabet.Length)`.
    /// A length of zero or less returns an empty string.
    /// </summary>
    private static string RandomQuery(int length)
    {
        var builder = new StringBuilder();
        for (int i = 0; i < length; i++)
        {
            // Upper bound is exclusive, so the index always falls within the pool.
            builder.Append(QueryAlphabet[Rng.Next(0, QueryAlphabet.Length)]);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Turns a literal into text by XOR-ing each character with a position-dependent mask derived
    /// from the key. Because XOR is its own inverse, applying it twice with the same key restores
    /// the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        // Reads exactly the first four key characters, so the key must be at least four long.
        // Their sum is truncated to 16 bits by the char cast.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // The `%` binds tighter than `^`, so the mask is `(seed + i*7) % 255`, always in
            // 0..254. For example, with seed 100 and i = 2 the mask is 114 % 255 = 114.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// Returns the queries tried, the errors per query, and four averages in milliseconds. An
    /// average stays -1 when its phase never completed successfully, including when no context is
    /// found. `otherBrainIds` is modified in place: the current brain's id is removed from it.
    /// </summary>
    public async Task<RunResult> SearchAsync(Guid userId, Guid brainId, List<Guid> otherBrainIds, int iterations)
    {
        var result = new RunResult();
        // -1 marks "no sample yet". Each average is only overwritten after a successful timed
        // phase.
        double averageTotal = -1d;
        double averageCurrent = -1d;
        double averageOthers = -1d;
        double averageAll = -1d;
        var currentTimes = new List<long>();
        var othersTimes = new List<long>();
        var allTimes = new List<long>();
        var totalTimes = new List<long>();

        // Without a context nothing is searched. The method falls through to return a result whose
        // lists are empty and whose averages are all -1.
        if (!_sessions.TryGetContext(userId, brainId, out IRequestContext context, out _))
        {
            Log.Error(Messages.Format(Decode("N`kOU\u000EBT*&4x+\u0014\u0014\u001D\u0015å©äø¾ÂÉÇ\u009A£º®¿³Ä\u0088\u009D\u0097umwb=BD@\u0003`", "ÆÐñ\u0081G\n") + brainId, Array.Empty<object>()), 73);
        }
        else
        {
            // Replacing the source here means a Stop call made before this line cancels only the
            // old source and does not halt the new run.
            _cancellation = new CancellationTokenSource();
            // Covers the whole loop, including skipped and failed iterations, for the final
            // elapsed-time log.
            var runWatch = Stopwatch.StartNew();
            for (int iteration = 0; iteration < iterations; iteration++)
            {
                // Cancellation is checked here and after each of the first two phases, so a stop
                // takes effect at the next phase boundary.
                if (_cancellation.IsCancellationRequested)
                {
                    break;
                }

                // ProxyPool supplies the query first. The random fallback is used only when it
                // returns null or empty.
                string query = ProxyPool.NextQuery();
                if (string.IsNullOrEmpty(query))
                {
                    // Six characters drawn from QueryAlphabet.
                    query = RandomQuery(6);
                }
                // If the query is still empty, the iteration is logged and skipped without being
                // recorded in Queries.
                if (string.IsNullOrEmpty(query))
                {
                    Log.Error(Messages.Format(Decode("äÈÙÛÛ¡ì§µÁ\u008F\u008A\u0082Ýwm}~NE\u000FsS#';*\u0008G\u0019\u001A\u000Eç¤", "bk\u0096>¤\u0097"), Array.Empty<object>()), 90);
                    continue;
                }

                // Recorded before any search runs, so a query that later fails still appears in
                // Queries as well as in Errors.
                result.Queries.Add(query);
                // Started before the first phase, so the total includes all three searches plus
                // the logging between them.
                var totalWatch = Stopwatch.StartNew();

                var currentWatch = Stopwatch.StartNew();
                SearchResult current;
                try
                {
                    // First phase: the query is run against the resolved context alone.
                    current = await _searcher.SearchContextAsync(query, MaxResults, context, null, _cancellation, FetchMode.SearchMode.Default, null);
                }
                catch (Exception ex)
                {
                    string error = Decode("NLLHG[&86>A\r\u001D\u0004\u0012ö«åñÉËË\u0095Ì¦¸··\u00AD\u008B\u0084\u009A\u009C#idjmCC@\u001B ;1>0E\u001F\u0016\u001Bóëç¶ûËÙ\u0092Èµ¢¼¬üÁ", "C!4\u0082²\u0081ËYß") + query + Decode("\u008B\u009E\u0097í®¥£ª\u0088\u0086\u0088ØÓ%IkyDX[_R*qr", "ã\u009Apº¸N÷") + ex.Message;
                    // The error is keyed by the query text. A failure here skips the other two
                    // phases and the total for this iteration, via the continue below.
                    result.Errors.Add(query, error);
                    Log.Error(Messages.Format(Decode("", "Ñ¸ø<\u0007\u0013LþÄ\u009C|yv") + query + Decode("", "kúõñ\u0094\u009DùXº ") + ex, Array.Empty<object>()), 106);
                    continue;
                }
                // Only successful searches contribute a sample, so failed attempts do not skew the
                // averages.
                currentTimes.Add(currentWatch.ElapsedMilliseconds);
                // Running mean over all samples so far. For example, times of 40 and 60 ms give
                // 50.
                averageCurrent = currentTimes.Average();
                // The item count uses null-conditional access, so a null result or null Items logs
                // an empty count instead of throwing.
                Log.Info(Messages.Format(Decode("", "f\u0002`~Ö(+") + query + Decode("ª¯ÿó\u0084", "d/ªJëá§ê\u0015") + currentWatch.ElapsedMilliseconds + Decode("o;.D\u001C\u001B\rè§", "^]èª¾¿f") + current?.Items?.Count + Decode("ÞthgnN]C\u0019", "Û\u0002\u0018\t\u001B"), Array.Empty<object>()), 113);
                Log.Info(Messages.Format(Decode("wN0;59*E\u000E\u0001\u001Bèæ¯åøÅÙÑÑà¦¸°®\u0082\u008D\u0094Â ", "Ö\u008DÔú\u009Aºe\u0093=.2.O\"") + averageCurrent + Decode(",", "U\u0083\u000C\u001DAçwËÅÈ4\u0092ð"), Array.Empty<object>()), 114);
                // Checked after logging, so a completed first phase is still counted before the
                // loop stops.
                if (_cancellation.IsCancellationRequested)
                {
                    break;
                }

                var othersWatch = Stopwatch.StartNew();
                SearchResult others;
                try
                {
                    // Removes the current brain from the caller's list so this phase covers only
                    // the other brains. From the second iteration on, the id is already gone and
                    // the call changes nothing.
                    otherBrainIds.Remove(context.BrainId);
                    // Searches on behalf of the session owner's id rather than through the
                    // context. The owner is read from `context.Session.Owner`.
                    others = await _searcher.SearchOtherBrainsAsync(query, MaxResults, context.Session.Owner.Id, otherBrainIds, null, _cancellation, FetchMode.SearchMode.Default, null);
                }
                catch (Exception ex)
                {
                    string error = Decode("R`pdSORLZ\"m1)\u0010\u0006\u0002W\tíåÿÿ\u0081ØÊÄÛ«¹¿°\u008E\u0080Î\u009A\u0088ln`9BUO\\R0j\"=>\u0014\u000E\u001C[äæâ·ïÐÉÁÃáê", "6C\u001DpÔ") + query + Decode("ûÎÇ½\u009E\u0095t{{wG\t\0\u0015y;)4(+\u000F\u0002\u001AA¢", "") + ex.Message;
                    result.Errors.Add(query, error);
                    Log.Error(Messages.Format(Decode("ýÁÓÅ´®±\u00AD\u0085\u0083Î\u0090\u008Evd`9WOGYYc:4*9\t\u001F\u0019\u0012ìî°øêÍÉÁ\u009A£º®¿³\u0097Ë\u0081\u009C`zl~=BD@\u001912+'%CH", "") + query + Decode("", "BÛ\u008C®l2") + ex, Array.Empty<object>()), 130);
                    continue;
                }
                // Sample recorded only when the other-brains search returned without throwing.
                othersTimes.Add(othersWatch.ElapsedMilliseconds);
                averageOthers = othersTimes.Average();
                Log.Info(Messages.Format(Decode("ÅùÑÌÞÊÒ£©ô\u0088\u0087\u0088\u0082\u0094\u0096&dz;M]XRLe.!;\u0008\u0006\u001CV\u001Bëù²»", "") + query + Decode("£¨æø½", "ÂÉ@´)\u0087×\u007FØ") + othersWatch.ElapsedMilliseconds + Decode("Ýh\u007F3mH\\G\u0016", "") + others?.Items?.Count + Decode("\u008AÃÝÌ³¡\u00A0¨Ì", "\u000Eà\u0091*È×·"), Array.Empty<object>()), 137);
                Log.Info(Messages.Format(Decode("ÃçòÄÚ\u008FÔÏ¥¢¼ªÀ\u0094\u008B\u0094\u008Egc2xVB\\T[&pq", "f(\u0006÷ÙÃò\u008D¡[") + averageOthers + Decode("L", "\u009D\r¶\u0001§÷"), Array.Empty<object>()), 138);
                if (_cancellation.IsCancellationRequested)
                {
                    break;
                }

                // Third phase: one search across the other brains and the current brain together.
                var allWatch = Stopwatch.StartNew();
                SearchResult all;
                try
                {
                    // Copied so that adding the current brain does not put it back into the
                    // caller's `otherBrainIds`.
                    var brainIds = new List<Guid>(otherBrainIds);
                    brainIds.Add(context.BrainId);
                    // Same owner id, cap and cancellation source as the second phase, but over the
                    // combined id list.
                    all = await _searcher.SearchBrainsAsync(query, MaxResults, context.Session.Owner.Id, brainIds, null, _cancellation, FetchMode.SearchMode.Default, null);
                }
                catch (Exception ex)
                {
                    string error = Decode("eY[=<69\u0015\r\u000BV\u0018öùýë\u0080ÐÆÜÐ¦ê¡½\u00AD\u0080\u0082\u0086\u0096jdv8oSOXR!i2%?\u000C\u0002\0ZòíîäþÌ\u008BÔÖ²ç¿\u00A0¹\u0091\u0093ÑÚ", "¥å·ì'\u008EÒð") + query + Decode("", "K!W\u008A[í\t.Sá") + ex.Message;
                    result.Errors.Add(query, error);
                    Log.Error(Messages.Format(Decode("ÒàðäÓÏÒÌÚ¢í±©\u0090\u0086\u0082×\u0089ndx~\u0002YUEX*>>3\u000F\u000FO\u0006\u0008æçûú\u0080ÅÜÔÕ\u00AD¹ñ«º\u0087\u009F\u0097\u0093#l~j?WXQI;ir", "") + query + Decode("åàõ\u008F\u0088\u0083\u0081\u0088iii;2\u0003oI[Z69=4\u000CSP", "½\\ø´") + ex, Array.Empty<object>()), 154);
                    continue;
                }
                // Reached only when all three phases succeeded in this iteration.
                allTimes.Add(allWatch.ElapsedMilliseconds);
                averageAll = allTimes.Average();
                Log.Info(Messages.Format(Decode("±\u008D\u009D\u0090\u0092wav~\u0001{JWO'#r0\u000EG\u001E\0\u001Eïãò¸ýÔÌÝÕ±é¶¸¬ÅÎ", "") + query + Decode("kp>0E", "B\u0010×\u001F1M") + allWatch.ElapsedMilliseconds + Decode("", "") + all?.Items?.Count + Decode("\u0088ÝÓÎ±§¦ªÎ", "ÚóÍ\u000C\u0006Ûi'g:Z.ªuYÅ\u0080¸"), Array.Empty<object>()), 161);
                Log.Info(Messages.Format(Decode("", "I*\u0092H<Gj\u0002â") + averageAll + Decode("\u000B", ""), Array.Empty<object>()), 162);

                // The total is sampled only for iterations where every phase succeeded. Its
                // average can therefore rest on fewer samples than the current-brain average.
                totalTimes.Add(totalWatch.ElapsedMilliseconds);
                // The running mean of full-iteration times is recomputed on each successful pass.
                averageTotal = totalTimes.Average();
                Log.Info(Messages.Format(Decode("¡\u009DraagqFN\u0011^J*!t9\u0010\u0008\u0019\u0019^ÖéòèÂÀ\u008FÐÒ¶ëð", "") + query + Decode("v{\u000B\u0007P", "") + totalWatch.ElapsedMilliseconds + Decode("¾Èß\u009D", ""), Array.Empty<object>()), 168);
                Log.Info(Messages.Format(Decode("±\u008Bja4yPHYY\u001E6)2(\u0002\0O\u0017\u000BáùóþÅ\u009D\u008E", "") + averageTotal + Decode("Ã", "nÎT\\®nÜÞ¥"), Array.Empty<object>()), 169);
            }
            // Logged once after the loop ends, whether by running all iterations or by
            // cancellation. The no-context branch never reaches it.
            Log.Info(Messages.Format(Decode("Òìâññ×ÁÖÞá»ª·¯\u0087\u0083Ò\u008Dd{{6tJ\u000B", "") + runWatch.ElapsedMilliseconds + Decode("½¤ð", "I\u0004×«tP#\u0081}÷µ.;¼_\u0082"), Array.Empty<object>()), 172);
        }

        // Copied out whether or not the loop ran. Phases with no successful sample keep -1.
        result.AverageTotalMs = averageTotal;
        result.AverageCurrentMs = averageCurrent;
        result.AverageOthersMs = averageOthers;
        result.AverageAllMs = averageAll;
        return result;
    }

    /// <summary>
    /// Requests cancellation of the run in progress. The loop sees it at the next check, and the
    /// source is also handed to each search call.
    /// </summary>
    public void Stop()
    {
        // Cancels whichever source is current. If no run is active, this marks the stale source,
        // and the next SearchAsync discards it.
        _cancellation.Cancel();
    }
}
