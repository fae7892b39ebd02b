-- Project database template: every table a project's db\showbox.db holds, and the rows the
-- program reads by a fixed id. Make showbox.db from it with: sqlite3 showbox.db < showbox.sql
-- A column's name is the model property it fills.

create table cListTemplate (
    id integer primary key autoincrement,
    dControlId integer default 0,
    templateWidth integer default 0,
    templateHeight integer default 0,
    templateBackgroundImageId integer default 0,
    isShowImage integer default 0,
    imageWidth integer default 0,
    imageHeight integer default 0,
    imageLeft integer default 0,
    imageTop integer default 0,
    isShowTitle integer default 0,
    titleWidth integer default 0,
    titleHeight integer default 0,
    titleLeft integer default 0,
    titleTop integer default 0,
    titleContent text,
    titleFontSize integer default 0,
    titleFontColor text,
    titleFontFamily text,
    titleFontLineHeight integer default 0,
    titleFontTextAlignment integer default 0,
    titleFontWeight text,
    isShowDate integer default 0,
    dateWidth integer default 0,
    dateHeight integer default 0,
    dateLeft integer default 0,
    dateTop integer default 0,
    dateContent text,
    dateFontSize integer default 0,
    dateFontColor text,
    dateFontFamily text,
    dateFontLineHeight integer default 0,
    dateFontTextAlignment integer default 0,
    dateFontWeight text,
    isShowDescription integer default 0,
    descriptionWidth integer default 0,
    descriptionHeight integer default 0,
    descriptionLeft integer default 0,
    descriptionTop integer default 0,
    descriptionContent text,
    descriptionFontSize integer default 0,
    descriptionFontColor text,
    descriptionFontFamily text,
    descriptionFontLineHeight integer default 0,
    descriptionFontTextAlignment integer default 0,
    descriptionFontWeight text
);

create table cfg (
    id integer primary key autoincrement,
    screenWidth integer default 0,
    screenHeight integer default 0,
    password text,
    isEnabledDesignerPassword integer default 0,
    designerPassword text,
    isButtonAudioEnabled integer default 0,
    buttonAudioStorageFileId integer default 0,
    buttonAudiouUrl text,
    isFlyScreenAudioEnabled integer default 0,
    flyScreenAudioStorageFileId integer default 0,
    cameraName text,
    cameraWH text
);

create table cfg2 (
    id integer primary key autoincrement,
    sd integer default 0,
    cd integer default 0,
    ld integer default 0,
    rg1 text,
    rg3 text,
    validateCode text
);

create table cfgBigScreen (
    id integer primary key autoincrement,
    dialogCloseBtnPosition integer default 0,
    isHideDialogShadowLayer integer default 0,
    dialogPosition integer default 0,
    isOneMoreDialog integer default 0,
    isClickClose integer default 0
);

create table cfgCertTitle (
    id integer primary key autoincrement,
    startScore integer default 0,
    endScore integer default 0,
    title text,
    idx integer default 0
);

create table cfgMessageTranslate (
    id integer primary key autoincrement,
    messageCode text,
    toMessageCode text
);

create table cfgPrinter (
    id integer primary key autoincrement,
    printerName text,
    pageOrientation integer default 0,
    printerPapername text
);

create table cfgSelectedFolder (
    id integer primary key autoincrement,
    imageFolderId integer default 0,
    fileFolderId integer default 0,
    videoFolderId integer default 0,
    model3DFolderId integer default 0
);

create table cfgSerialPort (
    id integer primary key autoincrement,
    name text,
    baudRate integer default 0,
    dataBit integer default 0,
    parity integer default 0,
    stopBits integer default 0,
    isHex integer default 0,
    receiveBitsPerTimes integer default 0,
    isEnabled integer default 0
);

create table dControl (
    id integer primary key autoincrement,
    pageId integer default 0,
    name text,
    type text,
    idx integer default 0,
    left integer default 0,
    top integer default 0,
    width integer default 0,
    height integer default 0,
    opacity integer default 0,
    rotateAngle integer default 0,
    radius integer default 0,
    clip text,
    isLocked integer default 0,
    isTransparent integer default 0,
    isManyTouch integer default 0,
    isClickShow integer default 0,
    isFlyScreen integer default 0,
    isDialogFlyScreen integer default 0,
    bindKey integer default 0,
    storageId integer default 0,
    storageIdOfMouseDown integer default 0,
    isMouseDown integer default 0,
    content text,
    attrName text,
    fontColor text,
    fontFamily text,
    fontSize integer default 0,
    fontLineHeight integer default 0,
    fontTextAlignment integer default 0,
    fontWeight text,
    autoplay integer default 0,
    loop integer default 0,
    turnPictureSpeed integer default 0,
    isScrollDown integer default 0,
    isNotShowImagesPoint integer default 0,
    isShowImagesTitle integer default 0,
    rowNum integer default 0,
    spacing integer default 0,
    heightWidthPercent integer default 0,
    showPart integer default 0,
    light text,
    position text,
    lookDirection text,
    upDirection text,
    cloneDControlId integer default 0,
    isMirror integer default 0,
    dataSourcePageId integer default 0,
    fromRanking integer default 0,
    toRanking integer default 0,
    startScore integer default 0,
    endScore integer default 0,
    userId integer default 0,
    delayMs integer default 0,
    printingSeconds integer default 0,
    gotoProjectId integer default 0
);

create table dControlAnimation (
    id integer primary key autoincrement,
    dControlId integer default 0,
    name text,
    type integer default 0,
    delaySeconds integer default 0,
    durationSeconds integer default 0,
    playTimes integer default 0,
    isSameSpeed integer default 0,
    isSameOpacity integer default 0
);

create table dControlComboBox (
    id integer primary key autoincrement,
    dControlId integer default 0,
    name text,
    val text,
    isSelected integer default 0,
    idx integer default 0
);

create table dControlEvent (
    id integer primary key autoincrement,
    dControlId integer default 0,
    screenCfgId integer default 0,
    linkToPageId integer default 0,
    isDialogLink integer default 0,
    showInWhichCFrame integer default 0,
    messageCode text,
    messageCodeOut text,
    releaseDialogSendMessageCode text,
    relatedParam integer default 0,
    endScore integer default 0
);

create table dControlSerialPort (
    id integer primary key autoincrement,
    name text,
    baudRate integer default 0,
    dataBit integer default 0,
    parity integer default 0,
    stopBits integer default 0,
    isHex integer default 0,
    dControlId integer default 0,
    messageCode text,
    relatedParam integer default 0,
    delayMs integer default 0
);

create table dControlTCP (
    id integer primary key autoincrement,
    ip text,
    port integer default 0,
    isHex integer default 0,
    dControlId integer default 0,
    messageCode text,
    relatedParam integer default 0,
    delayMs integer default 0
);

create table dControlUDP (
    id integer primary key autoincrement,
    ip text,
    port integer default 0,
    isHex integer default 0,
    dControlId integer default 0,
    messageCode text,
    relatedParam integer default 0,
    delayMs integer default 0
);

create table dControlVideos (
    id integer primary key autoincrement,
    dControlId integer default 0,
    storageVideoId integer default 0
);

create table dPage (
    id integer primary key autoincrement,
    name text,
    parentId integer default 0,
    examId integer default 0
);

create table exam (
    id integer primary key autoincrement,
    name text,
    scorePerQuestion integer default 0,
    secondsPerQuestion integer default 0,
    rightAudioId integer default 0,
    wrongAudioId integer default 0,
    rightColor text,
    wrongColor text,
    secondsGotoNextQuestion integer default 0,
    idx integer default 0,
    answerWay integer default 0,
    randomSelectedNumberRadio integer default 0,
    randomSelectedNumberCheckbox integer default 0,
    randomSelectedNumberTf integer default 0,
    user1AudioId integer default 0,
    user2AudioId integer default 0,
    user3AudioId integer default 0,
    user4AudioId integer default 0
);

create table questionCheckbox (
    id integer primary key autoincrement,
    title text,
    itemA text,
    itemB text,
    itemC text,
    itemD text,
    answer text,
    analysis text,
    idx integer default 0,
    examId integer default 0,
    storageImageId integer default 0,
    itemE text,
    itemF text,
    itemG text,
    itemH text,
    storageFileId integer default 0,
    storageVideoId integer default 0
);

create table questionRadio (
    id integer primary key autoincrement,
    title text,
    itemA text,
    itemB text,
    itemC text,
    itemD text,
    answer text,
    analysis text,
    idx integer default 0,
    examId integer default 0,
    storageImageId integer default 0,
    itemE text,
    itemF text,
    itemG text,
    itemH text,
    storageFileId integer default 0,
    storageVideoId integer default 0
);

create table questionTf (
    id integer primary key autoincrement,
    title text,
    itemA text,
    itemB text,
    itemC text,
    itemD text,
    answer text,
    analysis text,
    idx integer default 0,
    examId integer default 0,
    storageImageId integer default 0,
    itemE text,
    itemF text,
    itemG text,
    itemH text,
    storageFileId integer default 0,
    storageVideoId integer default 0
);

create table results (
    id integer primary key autoincrement,
    examId integer default 0,
    userId integer default 0,
    score integer default 0,
    takeTime integer default 0,
    startTime integer default 0,
    endTime integer default 0,
    guid text,
    scoreList text
);

create table resultsRankingTemplate (
    id integer primary key autoincrement,
    dControlId integer default 0,
    templateWidth integer default 0,
    templateHeight integer default 0,
    templateBackgroundImageId integer default 0,
    isShowHeadimg integer default 0,
    headimgWidth integer default 0,
    headimgHeight integer default 0,
    headimgLeft integer default 0,
    headimgTop integer default 0,
    headimgRadius integer default 0,
    isShowRanking integer default 0,
    rankingWidth integer default 0,
    rankingHeight integer default 0,
    rankingLeft integer default 0,
    rankingTop integer default 0,
    rankingContent text,
    rankingFontSize integer default 0,
    rankingFontColor text,
    rankingFontFamily text,
    rankingFontLineHeight integer default 0,
    rankingFontTextAlignment integer default 0,
    rankingFontWeight text,
    isShowRealname integer default 0,
    realnameWidth integer default 0,
    realnameHeight integer default 0,
    realnameLeft integer default 0,
    realnameTop integer default 0,
    realnameContent text,
    realnameFontSize integer default 0,
    realnameFontColor text,
    realnameFontFamily text,
    realnameFontLineHeight integer default 0,
    realnameFontTextAlignment integer default 0,
    realnameFontWeight text,
    isShowStartTime integer default 0,
    startTimeWidth integer default 0,
    startTimeHeight integer default 0,
    startTimeLeft integer default 0,
    startTimeTop integer default 0,
    startTimeContent text,
    startTimeFontSize integer default 0,
    startTimeFontColor text,
    startTimeFontFamily text,
    startTimeFontLineHeight integer default 0,
    startTimeFontTextAlignment integer default 0,
    startTimeFontWeight text,
    isShowTakeTime integer default 0,
    takeTimeWidth integer default 0,
    takeTimeHeight integer default 0,
    takeTimeLeft integer default 0,
    takeTimeTop integer default 0,
    takeTimeContent text,
    takeTimeFontSize integer default 0,
    takeTimeFontColor text,
    takeTimeFontFamily text,
    takeTimeFontLineHeight integer default 0,
    takeTimeFontTextAlignment integer default 0,
    takeTimeFontWeight text,
    isShowScore integer default 0,
    scoreWidth integer default 0,
    scoreHeight integer default 0,
    scoreLeft integer default 0,
    scoreTop integer default 0,
    scoreContent text,
    scoreFontSize integer default 0,
    scoreFontColor text,
    scoreFontFamily text,
    scoreFontLineHeight integer default 0,
    scoreFontTextAlignment integer default 0,
    scoreFontWeight text
);

create table screenCfg (
    id integer primary key autoincrement,
    diyName text,
    ip text,
    port integer default 0,
    indexPageId integer default 0,
    screenSaverPageId integer default 0,
    noOperationBackToIndexPageTime integer default 0,
    noOperationLoadScreenSaverPageTime integer default 0,
    releaseScreenSaverPageSendMessageCode text
);

create table storageFile (
    id integer primary key autoincrement,
    origFilename text,
    url text,
    size integer default 0,
    ext text,
    createTime text,
    folderId integer default 0,
    duration integer default 0
);

create table storageFileFolder (
    id integer primary key autoincrement,
    name text,
    parentId integer default 0,
    idx integer default 0
);

create table storageGifFolder (
    id integer primary key autoincrement,
    name text,
    parentId integer default 0,
    idx integer default 0
);

create table storageImage (
    id integer primary key autoincrement,
    origFilename text,
    url text,
    size integer default 0,
    ext text,
    createTime text,
    actualWidth integer default 0,
    actualHeight integer default 0,
    folderId integer default 0
);

create table storageImageFolder (
    id integer primary key autoincrement,
    name text,
    parentId integer default 0,
    idx integer default 0
);

create table storageModel3D (
    id integer primary key autoincrement,
    origFilename text,
    url text,
    createTime text,
    folderId integer default 0
);

create table storageModel3DFolder (
    id integer primary key autoincrement,
    name text,
    parentId integer default 0,
    idx integer default 0
);

create table storageVideo (
    id integer primary key autoincrement,
    origFilename text,
    url text,
    size integer default 0,
    ext text,
    createTime text,
    duration integer default 0,
    storageImageId integer default 0,
    folderId integer default 0,
    idx integer default 0
);

create table storageVideoFolder (
    id integer primary key autoincrement,
    name text,
    parentId integer default 0,
    idx integer default 0
);

create table turnPictureImages (
    id integer primary key autoincrement,
    dControlId integer default 0,
    storageImageId integer default 0,
    isLink integer default 0,
    idx integer default 0,
    storageImageTitle text
);

create table user (
    id integer primary key autoincrement,
    headimg text,
    realname text,
    sex text,
    age integer default 0,
    mobile text,
    createTime text
);

-- screen size and the six-digit exit password
insert into cfg(id,screenWidth,screenHeight,password,isEnabledDesignerPassword,designerPassword,cameraName,cameraWH) values(1,1920,1080,'123456',0,'123456','','');
insert into cfg2(id,rg1,rg3,validateCode) values(1,'','','');
insert into cfgBigScreen(id,dialogCloseBtnPosition,dialogPosition) values(1,1,1);
insert into cfgSelectedFolder(id,imageFolderId,fileFolderId,videoFolderId,model3DFolderId) values(1,1,1,1,1);
-- the page tree's top page, the main screen and the root folder of each store
insert into dPage(id,name,parentId) values(1,'首页',0);
insert into screenCfg(id,diyName,ip,port,indexPageId,screenSaverPageId,releaseScreenSaverPageSendMessageCode) values(1,'主屏','127.0.0.1',0,1,0,'');
insert into storageImageFolder(id,name,parentId,idx) values(1,'根目录',0,1);
insert into storageFileFolder(id,name,parentId,idx) values(1,'根目录',0,1);
insert into storageVideoFolder(id,name,parentId,idx) values(1,'根目录',0,1);
insert into storageModel3DFolder(id,name,parentId,idx) values(1,'根目录',0,1);
insert into storageGifFolder(id,name,parentId,idx) values(1,'根目录',0,1);
